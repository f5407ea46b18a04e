/*
 * Serializable container that pairs a name and description with a list of SearchReplaceCriteria
 * and a list of SearchReplaceVariable. Every property exposes its field directly through a getter
 * and setter. The constructor gives a default name and creates both lists, so callers can add to
 * them at once.
 */
using System.Collections.Generic;

namespace MCCToolChest.model.SearchReplace
{
    [System.Serializable] 
    public class SearchReplaceGroup
    {
        private string _Name;
        private string _Description;
        private List<SearchReplaceCriteria> _Items;
        private List<SearchReplaceVariable> _Variables;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public List<SearchReplaceCriteria> Items
        {
            get {return _Items;}
            set { _Items = value; }
        }

        public List<SearchReplaceVariable> Variables
        {
            get { return _Variables; }
            set { _Variables = value; }
        }

        /// <summary>
        /// Description stays null here. Items and Variables start empty rather than null, but the
        /// setters can still assign null later.
        /// </summary>
        public SearchReplaceGroup(){
            _Name = "New Group";
            _Items = new List<SearchReplaceCriteria>();
            _Variables = new List<SearchReplaceVariable>();
        }

    }
}
