using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Makes the grids of the documents, and the Data window's grid that results go to when the
	/// DataEditor option RedirectToDataWindow is set.
	/// </summary>
	[System.Runtime.InteropServices.Guid("7C3A9E15-2B64-5D8F-A107-E4B96D25C8F0")]
	public interface IDataViewService
	{
		IDataView CreateDataView();

		IDataView DefaultDataView { get; }

		IToolWindow Window { get; }
	}
}
