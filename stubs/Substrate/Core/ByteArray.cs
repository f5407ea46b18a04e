// Replaces Substrate.Core.ByteArray of the outside NBT library: an indexed view of a byte[].
namespace Substrate.Core
{
    public class ByteArray
    {
        public ByteArray(int length)
        {
            Data = new byte[length];
        }

        public byte[] Data { get; private set; }

        public byte this[int index]
        {
            get { return Data[index]; }
            set { Data[index] = value; }
        }
    }
}
