// Replaces Substrate.Nbt.TagNode of the outside NBT library: the base of every tag.
// Nodes compare by reference; Copy is deep.
namespace Substrate.Nbt
{
    public abstract class TagNode
    {
        public abstract TagType GetTagType();

        public abstract TagNode Copy();

        public TagNodeInt ToTagInt()
        {
            return (TagNodeInt)this;
        }

        public TagNodeString ToTagString()
        {
            return (TagNodeString)this;
        }
    }
}
