// Replaces NBTExplorer.Model.TagDataNode of the outside NBT editor: a node for one tag, holding
// the live TagNode of the loaded tree, so that changes to it are the changes that get saved.
using System;
using System.Globalization;
using System.Reflection;
using Substrate.Nbt;

namespace NBTExplorer.Model
{
    public class TagDataNode : DataNode
    {
        private string _name;
        private readonly TagNode _tag;

        public TagDataNode(string name, TagNode tag)
        {
            _name = name;
            _tag = tag;
        }

        public static TagDataNode Create(string name, TagNode tag)
        {
            if (tag is TagNodeCompound)
            {
                return new TagCompoundDataNode(name, (TagNodeCompound)tag);
            }
            if (tag is TagNodeList)
            {
                return new TagListDataNode(name, (TagNodeList)tag);
            }
            return new TagDataNode(name, tag);
        }

        public TagNode Tag
        {
            get { return _tag; }
        }

        public override string NodeName
        {
            get { return _name; }
        }

        public override string NodeDisplay
        {
            get { return String.IsNullOrEmpty(_name) ? ValueText : _name + ": " + ValueText; }
        }

        /// <summary>
        /// Numbers and strings are edited as text and byte arrays as hex; int arrays, lists and
        /// compounds are not.
        /// </summary>
        public bool CanEditValue
        {
            get { return DataProperty != null && (!DataProperty.PropertyType.IsArray || _tag is TagNodeByteArray); }
        }

        /// <summary>
        /// The value as the edit prompt shows it: a byte array as hex bytes.
        /// </summary>
        public string EditText
        {
            get { return _tag is TagNodeByteArray ? BitConverter.ToString(((TagNodeByteArray)_tag).Data).Replace('-', ' ') : ValueText; }
        }

        public string ValueText
        {
            get
            {
                switch (_tag.GetTagType())
                {
                    case TagType.TAG_COMPOUND:
                        return ((TagNodeCompound)_tag).Count + " entries";
                    case TagType.TAG_LIST:
                        return ((TagNodeList)_tag).Count + " entries";
                    case TagType.TAG_BYTE_ARRAY:
                        return ((TagNodeByteArray)_tag).Length + " bytes";
                    case TagType.TAG_INT_ARRAY:
                        return ((TagNodeIntArray)_tag).Data.Length + " ints";
                    default:
                        return Convert.ToString(DataProperty.GetValue(_tag, null), CultureInfo.InvariantCulture);
                }
            }
        }

        private PropertyInfo DataProperty
        {
            get { return _tag.GetType().GetProperty("Data"); }
        }

        /// <summary>
        /// Parses the text as the tag's own type (invariant culture); false leaves the tag unchanged.
        /// </summary>
        public bool SetValue(string text)
        {
            if (!CanEditValue)
            {
                return false;
            }
            object value;
            try
            {
                value = _tag is TagNodeByteArray ? Windows.Utils.ConvertHexStringToByteArray(text)
                    : Convert.ChangeType(text, DataProperty.PropertyType, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
            {
                return false;
            }
            DataProperty.SetValue(_tag, value, null);
            IsDataModified = true;
            return true;
        }

        /// <summary>
        /// Adds a tag to this compound or list; null when this tag holds no others or refuses it.
        /// </summary>
        public virtual TagDataNode AddTag(string name, TagNode tag)
        {
            return null;
        }

        public virtual void RemoveTag(TagDataNode child)
        {
        }

        internal void SetName(string name)
        {
            _name = name;
        }
    }
}
