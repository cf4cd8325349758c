using System.Collections;
using System.Data;
using System.IO;

namespace JallaRel.Data
{
	/// <summary>
	/// An SQL script of a provider: its text split into statements, run one by one on the
	/// connection.
	/// </summary>
	public interface IDbScript
	{
		string ScriptText { get; set; }

		/// <summary>
		/// The statements (ISqlStatement) of the text.
		/// </summary>
		IList Statements { get; }

		IDbConnection Connection { get; set; }

		/// <summary>
		/// Reads the script text from the reader.
		/// </summary>
		void Open(TextReader reader);

		/// <summary>
		/// Runs the statements in order; each is offered to StatementExecute first.
		/// </summary>
		void Execute();

		event DbStatementExecuteEventHandler StatementExecute;
	}
}
