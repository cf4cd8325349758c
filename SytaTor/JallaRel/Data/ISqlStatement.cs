namespace JallaRel.Data
{
	/// <summary>
	/// A statement of a script: its text, kind and where it starts (1-based line and position).
	/// </summary>
	public interface ISqlStatement
	{
		string Text { get; }

		SqlStatementType StatementType { get; }

		int Offset { get; }

		int LineNumber { get; }

		int LinePosition { get; }
	}
}
