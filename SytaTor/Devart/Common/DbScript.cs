/*
 * Declares an abstract base for an IDbScript in which every member is abstract, so each provider
 * supplies the script text, the statement list, the connection, loading and execution.
 */
using System.Collections;
using System.Data;
using System.IO;
using JallaRel.Data;

namespace Devart.Common
{
	/// <summary>
	/// The base of a provider's SQL script (IDbScript).
	/// </summary>
	public abstract class DbScript : IDbScript
	{
		public abstract string ScriptText { get; set; }

		public abstract IList Statements { get; }

		public abstract IDbConnection Connection { get; set; }

		public abstract void Open(TextReader reader);

		public abstract void Execute();

		/// <summary>
		/// Because the event is abstract, each provider writes its own add and remove accessors and
		/// decides when to raise it.
		/// </summary>
		public abstract event DbStatementExecuteEventHandler StatementExecute;
	}
}
