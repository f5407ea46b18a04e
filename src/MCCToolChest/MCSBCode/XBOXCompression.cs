/*
 * Wraps a native compression library that comes in 32-bit and 64-bit builds, choosing one by
 * Environment.Is64BitProcess. Each call copies the managed input into HGlobal memory and frees it
 * once the native call returns. The native function hands back its own buffer and size. That
 * buffer is copied into a managed array and then passed to the Release entry of the same build.
 */
using System;
using System.Runtime.InteropServices;

namespace MCCToolChest.MCSBCode
{
    public class XBOXCompression
    {
        [DllImport("XBOXSupport32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Compress")]
        public static extern void Compress32(IntPtr inArray, int inSize, out IntPtr outArray, out int outSize);
        [DllImport("XBOXSupport32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Decompress")]
        public static extern void Decompress32(IntPtr byteArray, int size, out IntPtr outArray, out int outSize);
        [DllImport("XBOXSupport32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Release")]
        public static extern void Release32(ref IntPtr array);

        [DllImport("XBOXSupport64", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Compress")]
        public static extern void Compress64(IntPtr inArray, int inSize, out IntPtr outArray, out int outSize);
        [DllImport("XBOXSupport64", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Decompress")]
        public static extern void Decompress64(IntPtr byteArray, int size, out IntPtr outArray, out int outSize);
        [DllImport("XBOXSupport64", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Release")]
        public static extern void Release64(ref IntPtr array);

        public byte[] DoCompress(byte[] data, int prefixLen)
        {
            // Unmanaged copy of the input, since the native functions take a raw pointer and
            // length.
            IntPtr inArray = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, inArray, data.Length);
            IntPtr outArray;
            int outSize = 0;
            //** We should select the write dll based on its bitness **//
            if (Environment.Is64BitProcess)
                Compress64(inArray, data.Length, out outArray, out outSize);
            else
                Compress32(inArray, data.Length, out outArray, out outSize);

            Marshal.FreeHGlobal(inArray);
            // The first prefixLen bytes are left zero for the caller to fill; for example, a
            // prefixLen of 8 and an outSize of 100 give 108 bytes with the compressed data
            // starting at index 8.
            byte[] result = new byte[outSize + prefixLen];
            Marshal.Copy(outArray, result, prefixLen, outSize);
            // The output buffer was allocated by the native library, so it goes back through
            // Release from the same build rather than being freed here.
            if (Environment.Is64BitProcess)
                Release64(ref outArray);
            else
                Release32(ref outArray);
            return result;
        }

        public byte[] DoDecompress(byte[] data, int dsize)
        {
            IntPtr inArray = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, inArray, data.Length);
            IntPtr outArray;
            int outSize = dsize;
            if (Environment.Is64BitProcess)
                Decompress64(inArray, data.Length, out outArray, out outSize);
            else
                Decompress32(inArray, data.Length, out outArray, out outSize);
            Marshal.FreeHGlobal(inArray);
            // The array is sized from the outSize reported by the native call.
            byte[] result = new byte[outSize];
            Marshal.Copy(outArray, result, 0, outSize);
            if (Environment.Is64BitProcess)
                Release64(ref outArray);
            else
                Release32(ref outArray);

            return result;
        }
    }
}
