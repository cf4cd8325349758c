using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// A document or tool window that works on a connection.
	/// </summary>
	public interface IConnectable
	{
		IDataConnectionSupport ConnectionSupport { get; set; }

		/// <summary>
		/// The provider of the connection the object works with.
		/// </summary>
		Guid Provider { get; }

		/// <summary>
		/// The user may choose another connection for the object.
		/// </summary>
		bool AllowChangeConnection { get; }

		/// <summary>
		/// The object opens its connection when it is activated.
		/// </summary>
		bool ConnectOnActivate { get; set; }

		/// <summary>
		/// The database the object works in; by default its connection's.
		/// </summary>
		string DatabaseName { get; set; }
	}
}
