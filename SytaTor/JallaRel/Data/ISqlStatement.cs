namespace JallaRel.Data
{
	/// <summary>
	/// A statement of a script: its text, kind and where it starts (0-based line and position,
	/// which the executor adds to the editor's 1-based ones).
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
