// Replaces Substrate.Nbt.NbtTree of the outside NBT library: reads and writes a named root
// compound in the uncompressed big-endian NBT binary format (tag ids 0-11). Reading stops after
// the root, so trailing bytes are left alone; bad input throws.
using System;
using System.IO;
using System.Text;

namespace Substrate.Nbt
{
    public class NbtTree
    {
        private TagNodeCompound _root;
        private string _name = "";

        public NbtTree()
        {
            _root = new TagNodeCompound();
        }

        public NbtTree(TagNodeCompound tree)
        {
            _root = tree;
        }

        public NbtTree(Stream s)
        {
            ReadFrom(s);
        }

        public TagNodeCompound Root
        {
            get { return _root; }
        }

        public void ReadFrom(Stream s)
        {
            string name;
            TagNodeCompound root = ReadTag(s, out name) as TagNodeCompound;
            if (root == null)
            {
                throw new InvalidDataException("NBT data does not start with a compound");
            }
            _root = root;
            _name = name;
        }

        public void WriteTo(Stream s)
        {
            WriteTag(s, _name, _root);
        }

        /// <summary>
        /// Writes the root's child tags without the root's header and closing TAG_END, for
        /// splicing into data that already has them.
        /// </summary>
        public void ChildrenWriteTo(Stream s)
        {
            foreach (string key in _root.Keys)
            {
                WriteTag(s, key, _root[key]);
            }
        }

        internal static TagNode ReadTag(Stream s, out string name)
        {
            TagType type = ReadType(s);
            name = ReadString(s);
            return ReadPayload(s, type);
        }

        internal static void WriteTag(Stream s, string name, TagNode tag)
        {
            s.WriteByte((byte)tag.GetTagType());
            WriteString(s, name);
            WritePayload(s, tag);
        }

        private static TagType ReadType(Stream s)
        {
            int b = s.ReadByte();
            if (b < 0)
            {
                throw new EndOfStreamException("NBT data ends early");
            }
            if (b > (int)TagType.TAG_INT_ARRAY)
            {
                throw new InvalidDataException("Unknown NBT tag id " + b);
            }
            return (TagType)b;
        }

        private static TagNode ReadPayload(Stream s, TagType type)
        {
            switch (type)
            {
                case TagType.TAG_BYTE:
                    return new TagNodeByte(ReadBytes(s, 1, false)[0]);
                case TagType.TAG_SHORT:
                    return new TagNodeShort(BitConverter.ToInt16(ReadBytes(s, 2, true), 0));
                case TagType.TAG_INT:
                    return new TagNodeInt(ReadInt(s));
                case TagType.TAG_LONG:
                    return new TagNodeLong(BitConverter.ToInt64(ReadBytes(s, 8, true), 0));
                case TagType.TAG_FLOAT:
                    return new TagNodeFloat(BitConverter.ToSingle(ReadBytes(s, 4, true), 0));
                case TagType.TAG_DOUBLE:
                    return new TagNodeDouble(BitConverter.ToDouble(ReadBytes(s, 8, true), 0));
                case TagType.TAG_BYTE_ARRAY:
                    return new TagNodeByteArray(ReadBytes(s, ReadLength(s), false));
                case TagType.TAG_STRING:
                    return new TagNodeString(ReadString(s));
                case TagType.TAG_LIST:
                    TagNodeList list = new TagNodeList(ReadType(s));
                    int count = ReadLength(s);
                    if (count > 0 && list.ValueType == TagType.TAG_END)
                    {
                        throw new InvalidDataException("NBT list of TAG_END holds items");
                    }
                    for (int i = 0; i < count; i++)
                    {
                        list.Add(ReadPayload(s, list.ValueType));
                    }
                    return list;
                case TagType.TAG_COMPOUND:
                    TagNodeCompound compound = new TagNodeCompound();
                    TagType childType;
                    while ((childType = ReadType(s)) != TagType.TAG_END)
                    {
                        compound[ReadString(s)] = ReadPayload(s, childType);
                    }
                    return compound;
                case TagType.TAG_INT_ARRAY:
                    int[] data = new int[ReadLength(s)];
                    for (int i = 0; i < data.Length; i++)
                    {
                        data[i] = ReadInt(s);
                    }
                    return new TagNodeIntArray(data);
                default:
                    throw new InvalidDataException("TAG_END has no payload");
            }
        }

        private static void WritePayload(Stream s, TagNode tag)
        {
            switch (tag.GetTagType())
            {
                case TagType.TAG_BYTE:
                    s.WriteByte(((TagNodeByte)tag).Data);
                    break;
                case TagType.TAG_SHORT:
                    WriteBytes(s, BitConverter.GetBytes(((TagNodeShort)tag).Data));
                    break;
                case TagType.TAG_INT:
                    WriteBytes(s, BitConverter.GetBytes(((TagNodeInt)tag).Data));
                    break;
                case TagType.TAG_LONG:
                    WriteBytes(s, BitConverter.GetBytes(((TagNodeLong)tag).Data));
                    break;
                case TagType.TAG_FLOAT:
                    WriteBytes(s, BitConverter.GetBytes(((TagNodeFloat)tag).Data));
                    break;
                case TagType.TAG_DOUBLE:
                    WriteBytes(s, BitConverter.GetBytes(((TagNodeDouble)tag).Data));
                    break;
                case TagType.TAG_BYTE_ARRAY:
                    byte[] bytes = ((TagNodeByteArray)tag).Data;
                    WriteBytes(s, BitConverter.GetBytes(bytes.Length));
                    s.Write(bytes, 0, bytes.Length);
                    break;
                case TagType.TAG_STRING:
                    WriteString(s, ((TagNodeString)tag).Data);
                    break;
                case TagType.TAG_LIST:
                    TagNodeList list = (TagNodeList)tag;
                    s.WriteByte((byte)list.ValueType);
                    WriteBytes(s, BitConverter.GetBytes(list.Count));
                    foreach (TagNode item in list)
                    {
                        WritePayload(s, item);
                    }
                    break;
                case TagType.TAG_COMPOUND:
                    TagNodeCompound compound = (TagNodeCompound)tag;
                    foreach (string key in compound.Keys)
                    {
                        WriteTag(s, key, compound[key]);
                    }
                    s.WriteByte((byte)TagType.TAG_END);
                    break;
                case TagType.TAG_INT_ARRAY:
                    int[] ints = ((TagNodeIntArray)tag).Data;
                    WriteBytes(s, BitConverter.GetBytes(ints.Length));
                    foreach (int i in ints)
                    {
                        WriteBytes(s, BitConverter.GetBytes(i));
                    }
                    break;
            }
        }

        private static byte[] ReadBytes(Stream s, int count, bool number)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = s.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException("NBT data ends early");
                }
                read += n;
            }
            if (number && BitConverter.IsLittleEndian)
            {
                Array.Reverse(buffer);
            }
            return buffer;
        }

        private static int ReadInt(Stream s)
        {
            return BitConverter.ToInt32(ReadBytes(s, 4, true), 0);
        }

        private static int ReadLength(Stream s)
        {
            int length = ReadInt(s);
            if (length < 0 || (s.CanSeek && length > s.Length - s.Position))
            {
                throw new InvalidDataException("Bad NBT length " + length);
            }
            return length;
        }

        private static string ReadString(Stream s)
        {
            byte[] length = ReadBytes(s, 2, true);
            return Encoding.UTF8.GetString(ReadBytes(s, BitConverter.ToUInt16(length, 0), false));
        }

        private static void WriteBytes(Stream s, byte[] number)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(number);
            }
            s.Write(number, 0, number.Length);
        }

        private static void WriteString(Stream s, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            WriteBytes(s, BitConverter.GetBytes((ushort)bytes.Length));
            s.Write(bytes, 0, bytes.Length);
        }
    }
}
