using System;
using System.Collections.Generic;
using Devart.Shell;
using Microsoft.Win32;

namespace Devart.SytaTor
{
	/// <summary>
	/// A saved database connection: a node of the Database Explorer's root, with the provider's
	/// support object that does the work on the server.
	/// </summary>
	public interface IDataConnection : INode
	{
		IDataConnectionSupport ConnectionSupport { get; }

		string Name { get; set; }

		Guid Provider { get; }

		bool IsOpen { get; }

		/// <summary>
		/// The provider of the connection is loaded, so it can be opened.
		/// </summary>
		bool IsValid { get; }

		/// <summary>
		/// The last attempt to open the connection failed.
		/// </summary>
		bool CouldNotBeOpened { get; }

		bool GroupObjects { get; set; }

		/// <summary>
		/// The next open does not ask for the password.
		/// </summary>
		bool SuppressConnectForm { get; set; }

		/// <summary>
		/// The connection string without the password, shown to the user and saved.
		/// </summary>
		string DisplayConnectionString { get; set; }

		/// <summary>
		/// The secrets kept apart from the display string ("Password"; null when it is not saved).
		/// </summary>
		IDictionary<string, string> SecurityInfo { get; }

		bool SavePassword { get; }

		Guid CategoryId { get; }

		/// <summary>
		/// The connection's tree shows the system objects too.
		/// </summary>
		bool ShowAllObjects { get; set; }

		void UpdateCategory(Guid categoryId);

		void Close();

		/// <summary>
		/// Asks the user whether to delete the connection.
		/// </summary>
		bool ConfirmDeleteNode();

		void SaveOptions(RegistryKey key);
	}
}
