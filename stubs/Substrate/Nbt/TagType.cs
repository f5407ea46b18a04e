// Replaces Substrate.Nbt.TagType of the outside NBT library: the binary tag ids 0-11.
// The names are parsed from user text with Enum.Parse, so they keep the TAG_* form.
namespace Substrate.Nbt
{
    public enum TagType
    {
        TAG_END = 0,
        TAG_BYTE = 1,
        TAG_SHORT = 2,
        TAG_INT = 3,
        TAG_LONG = 4,
        TAG_FLOAT = 5,
        TAG_DOUBLE = 6,
        TAG_BYTE_ARRAY = 7,
        TAG_STRING = 8,
        TAG_LIST = 9,
        TAG_COMPOUND = 10,
        TAG_INT_ARRAY = 11,
    }
}
