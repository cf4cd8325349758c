using System.Data;

namespace JallaRel.Data
{
	/// <summary>
	/// A provider's command as the shell drives it: the IDbCommand members, plus parameters made
	/// from the statement text, parameter checking, fetching all rows at once and reading one page.
	/// </summary>
	public interface IDbCommandExtension : IDbCommand
	{
		bool ParameterCheck { get; set; }

		bool FetchAll { get; set; }

		/// <summary>
		/// Fills Parameters from the names used in the command text.
		/// </summary>
		void CreateParameters();

		/// <summary>
		/// Reads maxRecords rows from startRecord on; a provider that cannot page throws
		/// InvalidOperationException.
		/// </summary>
		IDataReader ExecutePageReader(CommandBehavior behavior, int startRecord, int maxRecords);
	}
}
