namespace Devart.SytaTor
{
	/// <summary>
	/// The SQL runner of a provider, as its container makes it (the SqlExecutor of the SQL
	/// document and the Execute Script wizard).
	/// </summary>
	public interface ISqlExecutor : IAsyncSqlOperation
	{
	}
}
