using System;
using System.Drawing;
using System.IO;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// An item of the recent files list: a file with its icon and the time it was last written,
	/// or the empty item that stands in for no files (a caption and a description, no image).
	/// </summary>
	internal sealed class FileInfo : IDisposable
	{
		public FileInfo(string name, string description)
		{
			Name = name;
			Path = Folder = description;
			IsEmpty = true;
		}

		public FileInfo(string fullPath, Image image)
		{
			Name = System.IO.Path.GetFileName(fullPath);
			Path = fullPath;
			Folder = System.IO.Path.GetDirectoryName(fullPath);
			LastModified = File.GetLastWriteTime(fullPath);
			LastModifiedString = LastModified.ToString();
			Image = image;
		}

		public string Name { get; private set; }

		/// <summary>
		/// The file's full path; the empty item's description.
		/// </summary>
		public string Path { get; private set; }

		public string Folder { get; private set; }

		public DateTime LastModified { get; private set; }

		public string LastModifiedString { get; private set; }

		public Image Image { get; private set; }

		public bool IsEmpty { get; private set; }

		public void Dispose()
		{
			if (Image != null)
				Image.Dispose();
		}
	}
}
