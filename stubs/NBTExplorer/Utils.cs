// Replaces NBTExplorer.Windows.Utils of the outside NBT editor: hex text to bytes, white space
// ignored.
using System;
using System.Text.RegularExpressions;

namespace NBTExplorer.Windows
{
    public static class Utils
    {
        public static byte[] ConvertHexStringToByteArray(string hex)
        {
            hex = Regex.Replace(hex, @"\s", "");
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return data;
        }
    }
}
