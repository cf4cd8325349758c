using System.IO;

namespace Devart.SytaTor
{
	/// <summary>
	/// Writes a script in a dialect: statements with the dialect's separator, comments, and the
	/// statements that open, commit and roll back a transaction.
	/// </summary>
	public interface IScriptBuilder
	{
		/// <summary>
		/// Where the script is written.
		/// </summary>
		TextWriter Output { get; set; }

		/// <summary>
		/// True leaves comments out of the script.
		/// </summary>
		bool OptionExcludeComments { get; set; }

		/// <summary>
		/// The records that the statements written so far change.
		/// </summary>
		int RecordsProcessed { get; }

		void ProcessComment(string comment);

		/// <summary>
		/// Writes a statement that changes the given number of records.
		/// </summary>
		void ProcessCustomStatement(string statement, int recordsCount);

		void StartTransaction();

		void Commit();

		void Rollback();
	}
}
