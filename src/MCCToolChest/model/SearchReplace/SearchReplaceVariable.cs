/*
 * Stores a named variable as text, together with a data type name and, for lists, an element type
 * name. ToVariable turns the text into a typed value through SR_VariableBuilder. It picks the
 * conversion by comparing DataType, and then ListType, with fixed names. Copy makes a new instance
 * from the same four strings.
 */
using System;
using MCCToolChest.MCSBCode.searchReplace;

namespace MCCToolChest.model.SearchReplace
{
    public class SearchReplaceVariable
    {
        private string _Name;
        private string _Value;
        private string _DataType;
        private string _ListType;

        public SearchReplaceVariable()
        {
            // NOTE: Do not delete.  This is needed for serialization!
        }

        public SearchReplaceVariable(string name, string value, string dataType, string listType)
        {
            _Name = name;
            _Value = value;
            _DataType = dataType;
            _ListType = listType;
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public string DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

        public string ListType
        {
            get { return _ListType; }
            set { _ListType = value; }
        }

        /// <summary>
        /// This is a "COPY" function, not CLONE
        /// </summary>
        /// <returns></returns>
        internal SearchReplaceVariable Copy()
        {
            return new SearchReplaceVariable(_Name, _Value, _DataType, _ListType);
        }

        /// <summary>
        /// Comparisons are exact and case-sensitive, and the first match wins. For example,
        /// DataType "Int" with Value "5" goes to ConvertVariableString&lt;Int32&gt;. A type name
        /// that is not listed, including "List" with an unknown or null ListType, falls through and
        /// returns the raw string.
        /// </summary>
        public Object ToVariable()
        {
            if(_DataType == "Byte") return SR_VariableBuilder.ConvertVariableString<Byte>(_Value);
            if(_DataType == "Short") return SR_VariableBuilder.ConvertVariableString<Int16>(_Value);
            if(_DataType == "Int") return SR_VariableBuilder.ConvertVariableString<Int32>(_Value);
            if(_DataType == "Long") return SR_VariableBuilder.ConvertVariableString<Int64>(_Value);
            if(_DataType == "Float") return SR_VariableBuilder.ConvertVariableString<Single>(_Value);
            if(_DataType == "Double") return SR_VariableBuilder.ConvertVariableString<Double>(_Value);
            // These two DataType names map straight to byte and int lists and never consult
            // ListType.
            if(_DataType == "<byte list type>") return SR_VariableBuilder.ConvertVariableList<Byte>(_Value);
            if(_DataType == "<int list type>") return SR_VariableBuilder.ConvertVariableList<Int32>(_Value);

            // For a generic list the element type comes from ListType. Short, Long, Float, Double
            // and String element lists are reachable only this way.
            if(_DataType == "List")
            {
                if (_ListType == "Byte") return SR_VariableBuilder.ConvertVariableList<Byte>(_Value);
                if (_ListType == "Int") return SR_VariableBuilder.ConvertVariableList<Int32>(_Value);
                if (_ListType == "Short") return SR_VariableBuilder.ConvertVariableList<Int16>(_Value);
                if (_ListType == "Long") return SR_VariableBuilder.ConvertVariableList<Int64>(_Value);
                if (_ListType == "Float") return SR_VariableBuilder.ConvertVariableList<Single>(_Value);
                if (_ListType == "Double") return SR_VariableBuilder.ConvertVariableList<Double>(_Value);
                if (_ListType == "String") return SR_VariableBuilder.ConvertVariableList<String>(_Value);
            }
            // Fallback for any unmatched type, so DataType "String" returns the text itself.
            return _Value;
        }
    }
}
