namespace Devart.SytaTor
{
	/// <summary>
	/// Helpers on saved connections for the connection commands.
	/// </summary>
	internal static class DataConnectionHelper
	{
		/// <summary>
		/// Marks whether the connection's support object counts as made (it is made again on use).
		/// </summary>
		public static void SetConnectionSupportCreated(IDataConnection connection, bool created)
		{
			DataConnection dataConnection = connection as DataConnection;
			if (dataConnection != null)
				dataConnection.IsConnectionSupportCreated = created;
		}
	}
}
