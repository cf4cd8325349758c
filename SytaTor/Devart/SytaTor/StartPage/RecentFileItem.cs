/*
 * Holds a recent file's full path and enabled flag; ToString returns only the file-name part, so a
 * list showing the item displays that name.
 */
using System.IO;


namespace Devart.SytaTor.StartPage
{
	class RecentFileItem
	{
		private string name;
		private string path;
		private bool enabled;

		public RecentFileItem(string path, bool enabled)
		{
			this.enabled = enabled;
			this.path = path;
			this.name = System.IO.Path.GetFileName(path);
		}

		public string Path
		{
			get { return path; }
		}

		public bool Enabled
		{
			get { return enabled; }
		}

		public override string ToString()
		{
			return this.name;
		}
	}
}
