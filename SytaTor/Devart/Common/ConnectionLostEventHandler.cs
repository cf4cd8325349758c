/*
 * Signature of the handlers that DbConnectionBase.OnConnectionLost calls before it reconnects or
 * raises.
 */
namespace Devart.Common
{
	public delegate void ConnectionLostEventHandler(object sender, ConnectionLostEventArgs e);
}
