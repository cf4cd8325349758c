namespace Devart.SytaTor
{
	/// <summary>
	/// What the query history dialog asks to do with the statement chosen there.
	/// </summary>
	public enum HistoryAction
	{
		/// <summary>Nothing.</summary>
		Cancel,
		/// <summary>The statement replaces the document's text.</summary>
		Replace,
		/// <summary>The statement is added after the document's text.</summary>
		Append
	}
}
