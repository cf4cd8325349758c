/*
 * Supplies the refactoring messages and prompts from one embedded string resource; each property
 * looks its key up again on every read, so a change of Culture applies to the next read.
 */
using System.Globalization;
using System.Resources;

namespace Devart.SytaTor
{
	/// <summary>
	/// Strings of the resource "Devart.SytaTor.DbEditorsSR".
	/// </summary>
	internal static class DbEditorsSR
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			// The resource manager is built on the first read and kept in the static field.
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.SytaTor.DbEditorsSR", typeof(DbEditorsSR).Assembly)); }
		}

		/// <summary>
		/// Null when the resource has no entry for the key.
		/// </summary>
		internal static string AskObjectRefactorAbort => ResourceManager.GetString("AskObjectRefactorAbort", Culture);
		internal static string DbIndeterminateState => ResourceManager.GetString("DbIndeterminateState", Culture);
		internal static string GenerateRefactorScript => ResourceManager.GetString("GenerateRefactorScript", Culture);
		internal static string RefactoringExecuting => ResourceManager.GetString("RefactoringExecuting", Culture);
		internal static string RefactoringPrepare => ResourceManager.GetString("RefactoringPrepare", Culture);
		internal static string RenameTo => ResourceManager.GetString("RenameTo", Culture);
	}
}
