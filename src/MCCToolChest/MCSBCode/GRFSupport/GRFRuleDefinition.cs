using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using MCCToolChest.model;

namespace MCCToolChest.MCSBCode.GRFSupport
{
    /// <summary>
    /// A rule the user defines beside those named in the game rules file, so that it can be
    /// dragged into the rules; a container holds other rules.
    /// </summary>
    public class GRFRuleDefinition
    {
        public static readonly string UserRuleDefsFile = Path.Combine(Constants.DOCUMENTS_FOLDER, "GRFRuleDefinitions.xml");

        public string Name { get; set; }

        public bool IsContainer { get; set; }

        /// <summary>
        /// The user's rule definitions, read from UserRuleDefsFile; none when there is no file.
        /// </summary>
        public static List<GRFRuleDefinition> ReadUserRuleDefs()
        {
            if (!File.Exists(UserRuleDefsFile))
            {
                return new List<GRFRuleDefinition>();
            }
            using (FileStream stream = File.OpenRead(UserRuleDefsFile))
            {
                return (List<GRFRuleDefinition>)new XmlSerializer(typeof(List<GRFRuleDefinition>)).Deserialize(stream);
            }
        }
    }
}
