namespace Devart.SytaTor.Utils
{
	/// <summary>
	/// Where an SQL statement comes from, for the SQL log: the connection's own work, the SQL
	/// editor, an object editor.
	/// </summary>
	public enum SqlSourceType
	{
		DataConnection,
		SqlEditor,
		Editor
	}
}
