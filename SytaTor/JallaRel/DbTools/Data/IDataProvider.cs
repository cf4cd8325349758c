namespace JallaRel.DbTools.Data
{
	/// <summary>
	/// A database provider that shows its connections in the Database Explorer tree.
	/// </summary>
	public interface IDataProvider
	{
	}
}
