/*
 * Converts variable text into typed values through the TypeConverter that TypeDescriptor supplies
 * for the target type, as one value or as a comma-separated list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Substrate.Nbt;

using MCCToolChest.utils;

namespace MCCToolChest.MCSBCode.searchReplace
{
    /// <summary>
    /// class to convert comma separated variable strings into typed values
    /// </summary>
    public class SR_VariableBuilder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T[] ConvertVariableList<T>(string varValues)
        {
            List<T> values = new List<T>();
            // Each comma-separated part is trimmed and converted in order: "1, 2,3" as int gives
            // [1, 2, 3]. A part the converter cannot parse throws and aborts the whole list.
            string[] parts = varValues.Split(',');
            T value;
            foreach (string s in parts)
            {
                value = (T)(ConvertVariableString<T>(s.Trim()));
                values.Add(value);
            }
            return values.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T ConvertVariableString<T>(string input)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            if (converter != null)
            {
                // ConvertFromString parses with the current culture, so number formats follow
                // system settings; the result is cast to T.
                return (T)converter.ConvertFromString(input);
            }
            return default(T);
        }
    }
}
