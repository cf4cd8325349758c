namespace Devart.SytaTor
{
	/// <summary>
	/// The provider's work on a connection.
	/// </summary>
	public interface IDataConnectionSupport
	{
		/// <summary>
		/// Lets the user create a database object on the connection.
		/// </summary>
		void CreateDatabaseObject();
	}
}
