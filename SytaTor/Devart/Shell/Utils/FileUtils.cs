using System;
using System.IO;

namespace Devart.Shell.Utils
{
	public static class FileUtils
	{
		/// <summary>
		/// Makes the path full (relative to basePath, else to the current folder) and tells whether
		/// it names what the options ask for; ArgumentException for a path that is not one.
		/// </summary>
		public static ValidatePathResult ValidatePath(ref string path, string basePath, ValidatePathOptions options)
		{
			if (string.IsNullOrEmpty(path) || path.Trim().Length == 0 || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, SR.InvalidPath, path));
			path = string.IsNullOrEmpty(basePath) ? Path.GetFullPath(path) : Path.GetFullPath(Path.Combine(basePath, path));
			bool exists = File.Exists(path) || (options != ValidatePathOptions.ValidateFilesOnly && Directory.Exists(path));
			return exists ? ValidatePathResult.Ok : ValidatePathResult.NotFound;
		}

		/// <summary>
		/// The file's length in bytes, at most int.MaxValue; 0 for a file that does not exist.
		/// </summary>
		public static int GetFileLength(string fileName)
		{
			FileInfo info = new FileInfo(fileName);
			return info.Exists ? (int)Math.Min(info.Length, int.MaxValue) : 0;
		}
	}
}
