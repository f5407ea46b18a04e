// Replaces Substrate.Core.NibbleArray of the outside NBT library: 4-bit values packed two to a
// byte. Data is the live backing array; the program's NibbleSetters write into it directly.
namespace Substrate.Core
{
    public class NibbleArray
    {
        public NibbleArray(int length)
        {
            Data = new byte[length / 2];
        }

        public byte[] Data { get; private set; }
    }
}
