/*
 * JSON helpers built on DataContractJsonSerializer. Serialize returns an object's JSON as
 * UTF-8-decoded text, and Deserialize reads text back into a new T.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Runtime.CompilerServices;

namespace MCCToolChest.workers
{
    public class DataConversion
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Serialize(object obj)
        {
            // Null input yields null rather than the JSON literal null.
            if (obj == null) return null;

            DataContractJsonSerializer deseralizer = new DataContractJsonSerializer(obj.GetType());
            MemoryStream ms = new MemoryStream();
            deseralizer.WriteObject(ms, obj);
            string retVal = Encoding.UTF8.GetString(ms.ToArray());
            ms.Dispose();
            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Deserialize<T>(string json)
        {
            // T needs a public parameterless constructor. This instance only supplies the runtime
            // type for the serializer and is then replaced by the result.
            T obj = Activator.CreateInstance<T>();
            // The text is encoded as UTF-16 (Encoding.Unicode), while Serialize decodes its bytes
            // as UTF-8.
            MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(json));
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
            obj = (T)serializer.ReadObject(ms);
            ms.Close();
            ms.Dispose();
            return obj;
        }
    }
}
