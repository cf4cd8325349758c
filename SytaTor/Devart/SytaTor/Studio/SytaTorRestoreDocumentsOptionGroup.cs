/*
 * Overrides restore-document defaults: reopen documents, don't reactivate the last window, and
 * restore a pipe-separated extension list that also includes dcomp.
 */
namespace Devart.SytaTor.Studio
{
	using System.Text;
	using Devart.Shell;
	using Devart.Shell.Studio;
	class SytaTorRestoreDocumentsOptionGroup : RestoreDocumentsOptionGroup
	{
		public SytaTorRestoreDocumentsOptionGroup()
		{
			ChangeDefaultValue("RestoreOpenDocuments", true);
			ChangeDefaultValue("ActivateLastActiveWindow", false);

			StringBuilder sb = new StringBuilder();
			sb.Append("sql|xml|txt");
			sb.Append("|dcomp");
			ChangeDefaultValue("RestorableFileTypes", sb.ToString());
		}
	}

}
