using System.Collections.Generic;

namespace ByteSearch
{
    public static class ByteSearch
    {
        /// <summary>
        /// Returns the start of every occurrence of the pattern in the data, in ascending order;
        /// empty when there is none.
        /// </summary>
        public static int[] Locate(byte[] data, byte[] pattern)
        {
            List<int> found = new List<int>();
            if (data == null || pattern == null || pattern.Length == 0)
            {
                return found.ToArray();
            }
            for (int i = 0; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    found.Add(i);
                }
            }
            return found.ToArray();
        }
    }
}
