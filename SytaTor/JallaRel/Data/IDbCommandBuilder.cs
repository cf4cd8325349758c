namespace JallaRel.Data
{
	/// <summary>
	/// A provider's command builder (insert, update and delete commands of a table).
	/// </summary>
	public interface IDbCommandBuilder
	{
	}
}
