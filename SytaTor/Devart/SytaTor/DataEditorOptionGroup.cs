using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The "DataEditor" options of the result grids: a Data view made with every SQL document,
	/// results sent to the Data window, and reading rows a page at a time.
	/// </summary>
	public class DataEditorOptionGroup : SimpleOptionGroup
	{
		public DataEditorOptionGroup()
		{
			AddOption("ShowDataView", false);
			AddOption("RedirectToDataWindow", false);
			AddOption("DefaultPaginalMode", false);
			AddOption("DefaultPageLength", 1000);
		}
	}
}
