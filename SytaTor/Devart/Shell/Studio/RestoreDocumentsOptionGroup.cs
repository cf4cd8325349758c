namespace Devart.Shell.Studio
{
	/// <summary>
	/// Which documents the shell reopens at start.
	/// </summary>
	public class RestoreDocumentsOptionGroup : SimpleOptionGroup
	{
		public RestoreDocumentsOptionGroup()
		{
			AddOption("RestoreOpenDocuments", false);
			AddOption("ActivateLastActiveWindow", true);
			AddOption("RestorableFileTypes", string.Empty);
		}
	}
}
