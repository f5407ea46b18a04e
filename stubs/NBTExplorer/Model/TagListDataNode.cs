// Replaces NBTExplorer.Model.TagListDataNode of the outside NBT editor: a list tag, with an
// unnamed child node for each item.
using Substrate.Nbt;

namespace NBTExplorer.Model
{
    public class TagListDataNode : TagDataNode
    {
        public TagListDataNode(string name, TagNodeList tag)
            : base(name, tag)
        {
            foreach (TagNode item in tag)
            {
                AddChild(Create("", item));
            }
        }

        private TagNodeList List
        {
            get { return (TagNodeList)Tag; }
        }

        /// <summary>
        /// Appends the tag to the list itself and adds its node. An empty list takes the tag's type;
        /// a tag of another type than the list's items is refused with null.
        /// </summary>
        public TagDataNode AppendTag(TagNode tag)
        {
            if (List.Count == 0)
            {
                List.ChangeValueType(tag.GetTagType());
            }
            else if (List.ValueType != tag.GetTagType())
            {
                return null;
            }
            List.Add(tag);
            TagDataNode child = Create("", tag);
            AddChild(child);
            IsDataModified = true;
            return child;
        }

        public override TagDataNode AddTag(string name, TagNode tag)
        {
            return AppendTag(tag);
        }

        public override void RemoveTag(TagDataNode child)
        {
            List.Remove(child.Tag);
            Nodes.Remove(child);
            IsDataModified = true;
        }
    }
}
