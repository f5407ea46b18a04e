using System.IO;
using System.Text;

namespace Writers
{
    /// <summary>
    /// Reads and writes the big-endian integer and string fields of the console's chunk and
    /// archive layouts on a MemoryStream.
    /// </summary>
    public class ArchiveCodec
    {
        public short ReadInt16(MemoryStream stream)
        {
            return (short)ReadUInt16(stream);
        }

        public ushort ReadUInt16(MemoryStream stream)
        {
            return (ushort)(stream.ReadByte() << 8 | stream.ReadByte());
        }

        public int ReadInt32(MemoryStream stream)
        {
            return ReadUInt16(stream) << 16 | ReadUInt16(stream);
        }

        public void WriteInt16(short value, MemoryStream stream)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        /// <summary>
        /// Writes all four bytes, whatever the value, so that ReadInt32 reads it back; TU17Parser
        /// relies on the fixed size (it reads the low half of a block section's size at 20).
        /// </summary>
        public void WriteVarInt(int value, MemoryStream stream)
        {
            WriteInt16((short)(value >> 16), stream);
            WriteInt16((short)value, stream);
        }

        /// <summary>
        /// A 16-bit length, then the UTF-8 bytes.
        /// </summary>
        public void WriteString(string value, MemoryStream stream)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WriteInt16((short)bytes.Length, stream);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
