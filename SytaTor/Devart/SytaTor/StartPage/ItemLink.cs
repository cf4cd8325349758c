/*
 * Describes one ContentListBox entry: display name, link target, description and icon id, all
 * fixed at construction, plus a settable Tag. ToString returns the name, which is the text the
 * list box measures, hit-tests and draws.
 */
using System;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// Describes link in ContentListBox
	/// </summary>
	internal class ItemLink
	{
		private string name;
		private string link;
		private string description ;
		/// <summary>
		/// ContentListBox draws an icon only when this is 0 or more.
		/// </summary>
		private int imageId;
		private object tag;

		public ItemLink(string name, string link, int imageId)
		{
			this.name = name;
			this.link = link;
			// The shorter constructor sets Description to an empty string; the longer ones replace
			// it with the value passed.
			this.description = String.Empty;			
			this.imageId = imageId;
		}

		public ItemLink(string name, string link, string description, int imageId) : this(name, link, imageId)
		{
			this.description = description;
		}

		public ItemLink(string name, string link, string description, int imageId, object tag) : this(name, link, description, imageId)
		{
			this.tag = tag;
		}

		public string Name
		{
			get { return name; }
		}

		public string Link
		{
			get { return link; }
		}

		public string Description
		{
			get { return description; }
		}

		public int ImageId
		{
			get { return imageId; }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public override string ToString()
		{
			return name;
		}
	}
}
