/*
 * Holds one entry's numeric id, title, name, summary, enabled and visible flags and priority,
 * exposed through a mix of properties and get/set method pairs. Every constructor first sets the
 * strings to empty and both flags to true, then overwrites whatever the caller passes; IdName
 * builds display text from the id and name.
 */
namespace MCCToolChest.model
{
	public class Item
	{
		private int id;
		private string title;
		private string name;
		private string summary;
		private bool isEnabled;
		private int priority;
		private bool isVisible;
		/// <summary>
		/// Id and priority are left at 0.
		/// </summary>
		public Item()
		{
			title = "";
			name = "";
			summary = "";
			isEnabled = true;
			isVisible = true;
		}
		/// <summary>
		/// A null title or name replaces the empty default, so these can end up null; priority
		/// stays 0.
		/// </summary>
		public Item(int id, string title, string name)
		{
			this.title = "";
			this.name = "";
			summary = "";
			isEnabled = true;
			isVisible = true;
			this.id = id;
			this.title = title;
			this.name = name;
		}
		/// <summary>
		/// Visibility keeps its default of true with this overload.
		/// </summary>
		public Item(int id, string title, string name, bool isEnabled, int priority)
		{
			this.title = "";
			this.name = "";
			summary = "";
			this.isEnabled = true;
			isVisible = true;
			this.id = id;
			this.title = title;
			this.name = name;
			this.isEnabled = isEnabled;
			this.priority = priority;
		}
		public Item(int id, string title, string name, bool isEnabled, bool isVisible, int priority)
		{
			this.title = "";
			this.name = "";
			summary = "";
			this.isEnabled = true;
			this.isVisible = true;
			this.id = id;
			this.title = title;
			this.name = name;
			this.isEnabled = isEnabled;
			this.isVisible = isVisible;
			this.priority = priority;
		}
		public int Id
		{
			get { return id; }
			set { id = value; }
		}
		public string GetTitle()
		{
			return title;
		}
		public void SetTitle(string value)
		{
			title = value;
		}
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		public string GetSummary()
		{
			return summary;
		}
		public void SetSummary(string value)
		{
			summary = value;
		}
		public bool GetIsEnabled()
		{
			return isEnabled;
		}
		public void SetIsEnabled(bool value)
		{
			isEnabled = value;
		}
		public int GetPriority()
		{
			return priority;
		}
		public void SetPriority(int value)
		{
			priority = value;
		}
		public bool GetIsVisible()
		{
			return isVisible;
		}
		public void SetIsVisible(bool value)
		{
			isVisible = value;
		}
		public string IdName
		{
			get
			{
				// Ids below 10000 appear as digits, so 42 gives "42"; 10000 or more is replaced by
				// one looked-up string and the number is hidden.
				string s = id < 10000 ? id.ToString() : StringLookup.StringTable.BtrlP05CKM(61864);
				// Joins looked-up text, the id text, further looked-up text and the name, in that
				// order.
				return StringLookup.StringTable.BtrlP05CKM(9138) + s + StringLookup.StringTable.BtrlP05CKM(9150) + name;
			}
		}
	}
}
