using System;

namespace JallaRel.Data
{
	public delegate void DbStatementExecuteEventHandler(object sender, DbStatementExecuteEventArgs e);

	/// <summary>
	/// A statement a script is about to run; the handler may skip it or run it itself.
	/// </summary>
	public class DbStatementExecuteEventArgs : EventArgs
	{
		public DbStatementExecuteEventArgs(ISqlStatement statement)
		{
			Statement = statement;
			StatementStatus = SqlStatementStatus.Execute;
		}

		public ISqlStatement Statement { get; private set; }

		public string Text
		{
			get { return Statement.Text; }
		}

		public int Offset
		{
			get { return Statement.Offset; }
		}

		public int LineNumber
		{
			get { return Statement.LineNumber; }
		}

		public SqlStatementStatus StatementStatus { get; set; }
	}
}
