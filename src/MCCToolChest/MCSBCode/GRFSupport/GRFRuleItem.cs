using System;
using System.Collections.Generic;

namespace MCCToolChest.MCSBCode.GRFSupport
{
    /// <summary>
    /// A rule used in the game rules file: the rule's Id, its value, and the rules inside it when
    /// it is a container without a value.
    /// </summary>
    [Serializable]
    public class GRFRuleItem
    {
        private int id;
        private string value;
        private List<GRFRuleItem> rules;

        public GRFRuleItem(int id, string value)
        {
            this.id = id;
            this.value = value;
        }

        public int Id
        {
            get => id;
            set => id = value;
        }

        public string Value
        {
            get => value;
            set => this.value = value;
        }

        public List<GRFRuleItem> Rules
        {
            get => rules;
            set => rules = value;
        }

        /// <summary>
        /// A copy of the item and of all the rules inside it.
        /// </summary>
        public GRFRuleItem Copy()
        {
            GRFRuleItem copy = new GRFRuleItem(id, value);
            if (rules != null)
            {
                copy.Rules = rules.ConvertAll(r => r.Copy());
            }
            return copy;
        }
    }
}
