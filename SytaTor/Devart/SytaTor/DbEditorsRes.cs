/*
 * Gives the refactoring dialogs their texts from one embedded string resource, loaded on first use
 * and looked up on each read with the Culture set here.
 */
using System.Globalization;
using System.Resources;

namespace Devart.SytaTor
{
	/// <summary>
	/// Strings of the resource "Devart.SytaTor.DbEditorsRes".
	/// </summary>
	internal static class DbEditorsRes
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			// Built once on the first read and reused for every later lookup.
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.SytaTor.DbEditorsRes", typeof(DbEditorsRes).Assembly)); }
		}

		/// <summary>
		/// A null Culture means the current UI culture; a key missing from the resource yields
		/// null.
		/// </summary>
		internal static string ObjectRefactorPreviewForm_chkDoNotExecuteScript_Text => ResourceManager.GetString("ObjectRefactorPreviewForm_chkDoNotExecuteScript_Text", Culture);
		internal static string ObjectRefactorPreviewForm_lbPreview_Text => ResourceManager.GetString("ObjectRefactorPreviewForm_lbPreview_Text", Culture);
		internal static string ObjectRefactorRenameForm_chkAllDatabases_Text => ResourceManager.GetString("ObjectRefactorRenameForm_chkAllDatabases_Text", Culture);
	}
}
