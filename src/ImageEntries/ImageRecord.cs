using System.Drawing;

namespace ImageEntries
{
	/// <summary>
	/// Plain holder for one block image entry. Order and the thumbnail sit behind get/set methods rather
	/// than properties.
	/// </summary>
	internal class ImageRecord
	{
		public int Id
		{
			get;
			set;
		}

		public int Data
		{
			get;
			set;
		}

		public int GetOrder()
		{
			return this.order;
		}

		public void SetOrder(int value)
		{
			this.order = value;
		}

		public string Description
		{
			get;
			set;
		}

		public Image GetThumbnail()
		{
			return this.thumbnail;
		}

		public void SetThumbnail(Image value)
		{
			this.thumbnail = value;
		}

		public ImageRecord()
		{
		}

		private int order;

		/// <summary>
		/// Only stored here. Nothing in this class disposes the image.
		/// </summary>
		private Image thumbnail;
	}
}
