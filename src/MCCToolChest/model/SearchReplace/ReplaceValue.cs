/*
 * Holds a node selector, a node type and a value as a serializable record, with settable
 * properties and a parameterless constructor. Clone builds a new instance from the same three
 * strings.
 */
using System;

namespace MCCToolChest.model.SearchReplace
{
    [Serializable()]
	public class ReplaceValue
	{
		private string _nodeSelector;
		private string _value;
		private string _nodeType;

		/// <summary>
		/// Leaves all three fields null until the setters fill them.
		/// </summary>
		public ReplaceValue()
		{
		}

		public ReplaceValue(string nodeSelector, string nodeType, string value)
		{
			_nodeSelector = nodeSelector;
			_nodeType = nodeType;
			_value = value;
		}

		public string NodeSelector
		{
			get { return _nodeSelector; }
			set { _nodeSelector = value; }
		}

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public string NodeType
		{
			get { return _nodeType; }
			set { _nodeType = value; }
		}

		/// <summary>
		/// This is a "COPY" function, not CLONE
		/// </summary>
		/// <returns></returns>
		internal ReplaceValue Clone()
		{
			// Strings are immutable, so the copy shares nothing that can change later.
			return new ReplaceValue(_nodeSelector, _nodeType, _value);
		}
	}
}
