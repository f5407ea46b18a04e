// Replaces Substrate.Data.ColorGroup of the outside NBT library: the colour group a block is
// filed under. The program only uses Other.
namespace Substrate.Data
{
    public enum ColorGroup
    {
        Other,
    }
}
