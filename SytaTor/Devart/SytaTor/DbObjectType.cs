namespace Devart.SytaTor
{
	/// <summary>
	/// The kinds of database objects.
	/// </summary>
	public enum DbObjectType
	{
		Database,
		Schema,
		Table,
		View,
		Column,
		Index,
		UniqueKey,
		ForeignKey,
		CheckConstraint,
		ExclusionConstraint,
		Trigger,
		Rule,
		Function,
		UserDataType,
		User
	}
}
