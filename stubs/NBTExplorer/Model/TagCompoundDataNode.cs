// Replaces NBTExplorer.Model.TagCompoundDataNode of the outside NBT editor: a compound tag, with
// a child node for each named tag it holds.
using Substrate.Nbt;

namespace NBTExplorer.Model
{
    public class TagCompoundDataNode : TagDataNode
    {
        public TagCompoundDataNode(string name, TagNodeCompound tag)
            : base(name, tag)
        {
            foreach (string key in tag.Keys)
            {
                AddChild(Create(key, tag[key]));
            }
        }

        private TagNodeCompound Compound
        {
            get { return (TagNodeCompound)Tag; }
        }

        /// <summary>
        /// Names are unique in a compound: a taken or empty name is refused with null.
        /// </summary>
        public override TagDataNode AddTag(string name, TagNode tag)
        {
            if (string.IsNullOrEmpty(name) || Compound.ContainsKey(name))
            {
                return null;
            }
            Compound.Add(name, tag);
            TagDataNode child = Create(name, tag);
            AddChild(child);
            IsDataModified = true;
            return child;
        }

        public override void RemoveTag(TagDataNode child)
        {
            Compound.Remove(child.NodeName);
            Nodes.Remove(child);
            IsDataModified = true;
        }

        public bool RenameTag(TagDataNode child, string name)
        {
            if (string.IsNullOrEmpty(name) || Compound.ContainsKey(name))
            {
                return false;
            }
            Compound.Remove(child.NodeName);
            Compound.Add(name, child.Tag);
            child.SetName(name);
            IsDataModified = true;
            return true;
        }
    }
}
