namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The marks a synchronization gives its strategy between the statements it writes.
	/// </summary>
	public enum StatementType
	{
		BeginTransaction,
		CommitTransaction,
		DeleteCustomStatementsStart,
		DeleteCustomStatementsEnd,
		CommitCrossProviderStatement
	}
}
