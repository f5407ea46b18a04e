using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web.Script.Serialization;

namespace JSONParser
{
    /// <summary>
    /// Reads the plain text out of a PC text component (sign lines): its "text", or its
    /// "translate" key, then the same of each "extra" part in turn.
    /// </summary>
    public class JSONText
    {
        public string ParseJSONText(string json)
        {
            StringBuilder text = new StringBuilder();
            AppendText(new JavaScriptSerializer().DeserializeObject(json), text);
            return text.ToString();
        }

        private void AppendText(object component, StringBuilder text)
        {
            if (component is string)
            {
                text.Append((string)component);
            }
            else if (component is Dictionary<string, object>)
            {
                Dictionary<string, object> node = (Dictionary<string, object>)component;
                if (node.ContainsKey("text"))
                    text.Append(node["text"]);
                else if (node.ContainsKey("translate"))
                    text.Append(node["translate"]);
                if (node.ContainsKey("extra"))
                    AppendText(node["extra"], text);
            }
            else if (component is IEnumerable)
            {
                foreach (object part in (IEnumerable)component)
                    AppendText(part, text);
            }
        }
    }
}
