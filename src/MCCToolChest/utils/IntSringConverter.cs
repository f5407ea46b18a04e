using System.Collections.Generic;

namespace MCCToolChest.utils
{
    /// <summary>
    /// Converts between a list of numbers and its comma-separated text, e.g. "0,3,15".
    /// </summary>
    public static class IntSringConverter
    {
        public static string ConvertToString(int[] values)
        {
            return string.Join(",", values);
        }

        /// <summary>
        /// Parts that are not whole numbers are skipped.
        /// </summary>
        public static List<int> ConvertFromString(string text)
        {
            List<int> values = new List<int>();
            foreach (string part in (text ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    values.Add(value);
                }
            }
            return values;
        }
    }
}
