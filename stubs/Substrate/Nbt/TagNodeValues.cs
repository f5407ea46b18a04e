// Replaces the value tags of the outside NBT library (Substrate.Nbt.TagNodeByte .. TagNodeIntArray):
// each holds its Data, converts to the primitive the callers cast to, and prints its value.
namespace Substrate.Nbt
{
    public abstract class TagNodeValue<T> : TagNode
    {
        private readonly TagType _type;

        public T Data { get; set; }

        protected TagNodeValue(TagType type, T data)
        {
            _type = type;
            Data = data;
        }

        public override TagType GetTagType()
        {
            return _type;
        }

        public override TagNode Copy()
        {
            return (TagNode)MemberwiseClone();
        }

        public override string ToString()
        {
            return Data.ToString();
        }
    }

    public sealed class TagNodeByte : TagNodeValue<byte>
    {
        public TagNodeByte(byte d)
            : base(TagType.TAG_BYTE, d)
        {
        }

        public static implicit operator byte(TagNodeByte t)
        {
            return t.Data;
        }

        public static implicit operator int(TagNodeByte t)
        {
            return t.Data;
        }
    }

    public sealed class TagNodeShort : TagNodeValue<short>
    {
        public TagNodeShort(short d)
            : base(TagType.TAG_SHORT, d)
        {
        }

        public static implicit operator short(TagNodeShort t)
        {
            return t.Data;
        }

        public static implicit operator int(TagNodeShort t)
        {
            return t.Data;
        }
    }

    public sealed class TagNodeInt : TagNodeValue<int>
    {
        public TagNodeInt(int d)
            : base(TagType.TAG_INT, d)
        {
        }

        public static implicit operator int(TagNodeInt t)
        {
            return t.Data;
        }
    }

    /// <summary>
    /// In this stub TagNodeLong converts neither to nor from long, unlike Substrate's TagNodeLong,
    /// which converts both ways implicitly.
    /// </summary>
    public sealed class TagNodeLong : TagNodeValue<long>
    {
        public TagNodeLong(long d)
            : base(TagType.TAG_LONG, d)
        {
        }
    }

    public sealed class TagNodeFloat : TagNodeValue<float>
    {
        public TagNodeFloat(float d)
            : base(TagType.TAG_FLOAT, d)
        {
        }

        public static implicit operator float(TagNodeFloat t)
        {
            return t.Data;
        }
    }

    public sealed class TagNodeDouble : TagNodeValue<double>
    {
        public TagNodeDouble(double d)
            : base(TagType.TAG_DOUBLE, d)
        {
        }

        public static implicit operator double(TagNodeDouble t)
        {
            return t.Data;
        }
    }

    public sealed class TagNodeString : TagNodeValue<string>
    {
        public TagNodeString(string d)
            : base(TagType.TAG_STRING, d)
        {
        }

        public static implicit operator string(TagNodeString t)
        {
            return t.Data;
        }

        public static implicit operator TagNodeString(string s)
        {
            return new TagNodeString(s);
        }
    }

    public sealed class TagNodeByteArray : TagNodeValue<byte[]>
    {
        public TagNodeByteArray(byte[] d)
            : base(TagType.TAG_BYTE_ARRAY, d)
        {
        }

        public int Length
        {
            get { return Data.Length; }
        }

        public byte this[int index]
        {
            get { return Data[index]; }
            set { Data[index] = value; }
        }

        public override TagNode Copy()
        {
            return new TagNodeByteArray((byte[])Data.Clone());
        }

        public static implicit operator byte[](TagNodeByteArray t)
        {
            return t.Data;
        }
    }

    public sealed class TagNodeIntArray : TagNodeValue<int[]>
    {
        public TagNodeIntArray(int[] d)
            : base(TagType.TAG_INT_ARRAY, d)
        {
        }

        public int this[int index]
        {
            get { return Data[index]; }
            set { Data[index] = value; }
        }

        public override TagNode Copy()
        {
            return new TagNodeIntArray((int[])Data.Clone());
        }
    }
}
