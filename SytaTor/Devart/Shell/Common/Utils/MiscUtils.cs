using System;
using System.ComponentModel;
using System.Diagnostics;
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
		/// True for null, DBNull and a null SQL value.
		/// </summary>
		public static bool IsNull(object value)
		{
			System.Data.SqlTypes.INullable nullable = value as System.Data.SqlTypes.INullable;
			return value == null || value is DBNull || (nullable != null && nullable.IsNull);
		}

		/// <summary>
		/// The bitmap embedded in the assembly under a name ending with the given one; a blank
		/// placeholder where the product ships no such image; null for no name. No assembly (no
		/// entry assembly, when a host such as a test runner loads the program) is the program's own.
		/// </summary>
		public static Bitmap GetBitmap(Assembly assembly, string name)
		{
			if (name == null)
				return null;
			assembly = assembly ?? typeof(MiscUtils).Assembly;
			string resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + name, StringComparison.OrdinalIgnoreCase) || n == name);
			if (resource != null)
				using (Stream stream = assembly.GetManifestResourceStream(resource))
					return new Bitmap(stream);
			return new Bitmap(16, 16);
		}

		/// <summary>
		/// Opens the link in the system's browser; a link that can't be opened is told to the user.
		/// </summary>
		public static void OpenLinkNewWindow(string link)
		{
			try
			{
				Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
			}
			catch (Win32Exception ex)
			{
				ServiceManager.Messages.ShowError(null, link + Environment.NewLine + ex.Message);
			}
		}

		/// <summary>
		/// Opens a link of the product, clicked at the place that source names.
		/// </summary>
		public static void OpenLinkNewWindow(IProductInfo productInfo, string link, string source)
		{
			OpenLinkNewWindow(link);
		}

		/// <summary>
		/// The program has no help of its own: help opens the product's documentation pages.
		/// False when the product names none.
		/// </summary>
		public static bool ShowHelpFromF1Keyword(string keyword)
		{
			string link = ServiceManager.Shell.ProductInfo.GetString(ProductInfoString.DocumentationUrl);
			if (string.IsNullOrEmpty(link))
				return false;
			OpenLinkNewWindow(link);
			return true;
		}
	}
}
