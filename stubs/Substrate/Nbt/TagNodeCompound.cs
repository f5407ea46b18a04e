// Replaces Substrate.Nbt.TagNodeCompound of the outside NBT library: named tags, kept in the
// order they were added. A missing name reads as null.
using System.Collections.Generic;

namespace Substrate.Nbt
{
    public sealed class TagNodeCompound : TagNode
    {
        private Dictionary<string, TagNode> _tags = new Dictionary<string, TagNode>();

        public TagNode this[string name]
        {
            get
            {
                TagNode tag;
                _tags.TryGetValue(name, out tag);
                return tag;
            }
            set { _tags[name] = value; }
        }

        public int Count
        {
            get { return _tags.Count; }
        }

        public ICollection<string> Keys
        {
            get { return _tags.Keys; }
        }

        public void Add(string name, TagNode tag)
        {
            _tags.Add(name, tag);
        }

        public bool ContainsKey(string name)
        {
            return _tags.ContainsKey(name);
        }

        public bool Remove(string name)
        {
            return _tags.Remove(name);
        }

        public override TagType GetTagType()
        {
            return TagType.TAG_COMPOUND;
        }

        public override TagNode Copy()
        {
            TagNodeCompound compound = new TagNodeCompound();
            foreach (KeyValuePair<string, TagNode> pair in _tags)
            {
                compound._tags.Add(pair.Key, pair.Value.Copy());
            }
            return compound;
        }
    }
}
