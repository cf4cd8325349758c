using System;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// What a connection's server tells of itself: its version and the features it supports, as
	/// named properties.
	/// </summary>
	public interface IServerInformation : IPropertyProvider
	{
		Guid Provider { get; }

		string ServerVersion { get; }

		/// <summary>
		/// Reads what the server tells of itself from the open connection.
		/// </summary>
		void Refresh(JallaRel.Data.IDbConnectionExtension connection);
	}
}
