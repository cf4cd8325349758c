/*
 * Gives typed access to the rename preview form's localized strings. Each property looks up its
 * key on every read, through one ResourceManager created on first use, and passes Culture; a null
 * Culture makes the lookup use the current UI culture.
 */
using System.Globalization;
using System.Resources;

namespace Devart.SytaTor
{
	/// <summary>
	/// Strings of the resource "Devart.SytaTor.SqlCompleteRes".
	/// </summary>
	internal static class SqlCompleteRes
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.SytaTor.SqlCompleteRes", typeof(SqlCompleteRes).Assembly)); }
		}

		/// <summary>
		/// A key missing from the resources gives null here rather than an exception.
		/// </summary>
		internal static string RenamePreviewForm_lbPreview_Text => ResourceManager.GetString("RenamePreviewForm_lbPreview_Text", Culture);
		internal static string RenamePreviewForm_lbRename_Text => ResourceManager.GetString("RenamePreviewForm_lbRename_Text", Culture);
		internal static string RenamePreviewForm_this_Text => ResourceManager.GetString("RenamePreviewForm_this_Text", Culture);
		internal static string RenamePreviewForm_waitControl_Description => ResourceManager.GetString("RenamePreviewForm_waitControl_Description", Culture);
	}
}
