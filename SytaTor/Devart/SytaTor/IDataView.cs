using System.Data;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The grid that shows the result sets of a run.
	/// </summary>
	public interface IDataView : IConnectable
	{
		IDocument CurrentDocument { get; set; }

		SqlExecutor SqlExecutor { get; set; }

		bool ReadOnly { get; set; }

		/// <summary>
		/// Rows are read a page (PageLength rows) at a time.
		/// </summary>
		bool PaginalMode { get; }

		int PageLength { get; }

		/// <summary>
		/// Shows the data set's tables.
		/// </summary>
		void ViewData(DataSet dataSet);

		/// <summary>
		/// Ends the edit of the current cell.
		/// </summary>
		void EndEdit();
	}
}
