/*
 * Stores one search condition as three strings: a node selector, a condition and a value. The
 * Serializable attribute allows runtime serialization, and Clone copies all three fields into a
 * new instance.
 */
using System;

namespace MCCToolChest.model.SearchReplace
{
    [Serializable]
    public class MatchCondition
    {
        private string nodeSelector;

        private string condition;

        private string value;

        public MatchCondition()
        {
        }

        public MatchCondition(string nodeSelector, string condition, string value)
        {
            this.nodeSelector = nodeSelector;
            this.condition = condition;
            this.value = value;
        }

        public string NodeSelector
        {
            get { return nodeSelector; }
            set { nodeSelector = value; }
        }

        public string Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        public string Value
        {
            // The this qualifier is required because the setter's implicit parameter is also named
            // value.
            get { return this.value; }
            set { this.value = value; }
        }

        internal MatchCondition Clone()
        {
            // Strings are immutable, so sharing references still gives the copy independent state.
            // Setting a property on one instance leaves the other unchanged.
            return new MatchCondition(this.nodeSelector, this.condition, this.value);
        }
    }
}
