using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Devart.Shell.Common.Utils
{
	/// <summary>
	/// Small helpers of the shell.
	/// </summary>
	public static class MiscUtils
	{
		/// <summary>
		/// The bitmap embedded in the assembly under a name ending with the given one; a blank
		/// placeholder where the product ships no such image.
		/// </summary>
		public static Bitmap GetBitmap(Assembly assembly, string name)
		{
			string resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + name, StringComparison.OrdinalIgnoreCase) || n == name);
			if (resource != null)
				using (Stream stream = assembly.GetManifestResourceStream(resource))
					return new Bitmap(stream);
			return new Bitmap(16, 16);
		}
	}
}
