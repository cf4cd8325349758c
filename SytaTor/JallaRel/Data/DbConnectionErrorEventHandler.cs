/*
 * Declares the handler signature for connection error events, which carry a
 * DbConnectionErrorEventArgs.
 */
namespace JallaRel.Data
{
	public delegate void DbConnectionErrorEventHandler(object sender, DbConnectionErrorEventArgs e);
}
