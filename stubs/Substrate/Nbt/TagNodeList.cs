// Replaces Substrate.Nbt.TagNodeList of the outside NBT library: a list of tags that all have
// the list's element type.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Substrate.Nbt
{
    public sealed class TagNodeList : TagNode, IEnumerable<TagNode>
    {
        private TagType _type;
        private List<TagNode> _items = new List<TagNode>();

        public TagNodeList(TagType type)
        {
            _type = type;
        }

        internal TagType ValueType
        {
            get { return _type; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public TagNode this[int index]
        {
            get { return _items[index]; }
            set
            {
                CheckType(value);
                _items[index] = value;
            }
        }

        public void Add(TagNode item)
        {
            CheckType(item);
            _items.Add(item);
        }

        public bool Remove(TagNode item)
        {
            return _items.Remove(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public void ChangeValueType(TagType type)
        {
            if (type != _type && _items.Count > 0)
            {
                throw new InvalidOperationException("Only an empty list can change its element type");
            }
            _type = type;
        }

        private void CheckType(TagNode item)
        {
            if (item.GetTagType() != _type)
            {
                throw new InvalidOperationException("A " + _type + " list cannot hold a " + item.GetTagType());
            }
        }

        public override TagType GetTagType()
        {
            return TagType.TAG_LIST;
        }

        public override TagNode Copy()
        {
            TagNodeList list = new TagNodeList(_type);
            foreach (TagNode item in _items)
            {
                list._items.Add(item.Copy());
            }
            return list;
        }

        public IEnumerator<TagNode> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
