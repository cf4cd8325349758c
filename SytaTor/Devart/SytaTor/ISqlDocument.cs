namespace Devart.SytaTor
{
	/// <summary>
	/// A document of SQL text run on its connection.
	/// </summary>
	public interface ISqlDocument : IConnectable
	{
		IAsyncSqlOperation AsyncSqlOperation { get; }
	}
}
