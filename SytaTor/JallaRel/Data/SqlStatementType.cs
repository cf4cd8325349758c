namespace JallaRel.Data
{
	/// <summary>
	/// What a statement of a script does, as far as its runner cares: returns rows, changes the
	/// schema, or else.
	/// </summary>
	public enum SqlStatementType
	{
		Unknown,
		RowResult,
		Alter,
		AddSchema,
		DropSchema,
		SchemaInfo,
		Volatile,
		Extended,
		CursorDeclaration,
		TryCatch
	}
}
