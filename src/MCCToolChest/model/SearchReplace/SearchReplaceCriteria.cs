using System.Collections.Generic;

namespace MCCToolChest.model.SearchReplace
{
    /// <summary>
    /// One search of a group: the selector of the nodes to test, the conditions they must meet,
    /// the values to write into the nodes that meet them, its own variables, and the criteria that
    /// run on each match after the values are written.
    /// </summary>
    [System.Serializable]
    public class SearchReplaceCriteria
    {
        private string _NodeSelector;
        private bool _Active;
        private ConditionMatchType _MatchType;
        private List<MatchCondition> _Conditions;
        private List<ReplaceValue> _Values;
        private List<SearchReplaceVariable> _Variables;
        private List<SearchReplaceCriteria> _Children;

        public SearchReplaceCriteria()
        {
            _NodeSelector = "";
            _Active = true;
            _Conditions = new List<MatchCondition>();
            _Values = new List<ReplaceValue>();
            _Variables = new List<SearchReplaceVariable>();
            _Children = new List<SearchReplaceCriteria>();
        }

        public string NodeSelector
        {
            get { return _NodeSelector; }
            set { _NodeSelector = value; }
        }

        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }

        public ConditionMatchType MatchType
        {
            get { return _MatchType; }
            set { _MatchType = value; }
        }

        public List<MatchCondition> Conditions
        {
            get { return _Conditions; }
            set { _Conditions = value; }
        }

        public List<ReplaceValue> Values
        {
            get { return _Values; }
            set { _Values = value; }
        }

        public List<SearchReplaceVariable> Variables
        {
            get { return _Variables; }
            set { _Variables = value; }
        }

        public List<SearchReplaceCriteria> Children
        {
            get { return _Children; }
            set { _Children = value; }
        }
    }
}
