using System.Collections;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The main window's connection commands: the Connection combo, which shows and sets the
	/// connection of the active document, and Modify and Open/Close, which act on the connection
	/// selected in the Database Explorer through its context-menu provider.
	/// </summary>
	internal static class ConnectionWrapper
	{
		public static void Register(ICommandTarget target)
		{
			target.RegisterCommandHandlers("ConnectionList", "SytaTor", ConnectionList_Invoke, ConnectionList_Update);
			target.RegisterCommandHandlers("ModifyConnection", "SytaTor", ExplorerConnection_Invoke, ExplorerConnection_Update);
			target.RegisterCommandHandlers("OpenConnection", "SytaTor", ExplorerConnection_Invoke, ExplorerConnection_Update);
		}

		/// <summary>
		/// Before the program closes: each connection in a transaction asks to commit or roll back;
		/// Cancel throws OperationAbortedException.
		/// </summary>
		public static void PrepareClose()
		{
			DataConnectionService service = ServiceManager.TryGetService<IDataConnectionService>() as DataConnectionService;
			if (service != null)
				service.FinishPendingTransactions();
		}

		/// <summary>
		/// Fills the combo's list (the instance) with the saved connections; the text is the active
		/// document's connection. Enabled when the document lets its connection be changed.
		/// </summary>
		static void ConnectionList_Update(ICommand command, ref CommandStatus status, object instance)
		{
			IDataConnectionService service = ServiceManager.GetService<IDataConnectionService>();
			IList items = instance as IList;
			if (items != null)
				for (int i = 0; i < service.Count; i++)
					items.Add(service[i]);
			IConnectable document = DocumentUtils.GetConnectable();
			IDataConnection current = document == null || document.ConnectionSupport == null ? null : document.ConnectionSupport.DataConnection;
			command.Text = current == null ? string.Empty : current.Name;
			command.Visible = true;
			command.Enabled = document != null && document.AllowChangeConnection;
		}

		/// <summary>
		/// The connection chosen in the combo (the instance) becomes the active document's.
		/// </summary>
		static void ConnectionList_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			IDataConnection connection = instance as IDataConnection;
			IConnectable document = DocumentUtils.GetConnectable();
			if (connection != null && document != null && document.AllowChangeConnection)
				document.ConnectionSupport = connection.ConnectionSupport;
		}

		static IPopupProvider ExplorerProvider(out IDataConnection connection)
		{
			IExplorerService explorer = ServiceManager.GetService<IExplorerService>();
			connection = explorer == null ? null : explorer.CurrentConnection;
			return connection == null ? null : ServiceManager.CommandBars.GetPopupProvider(connection.GetType());
		}

		static void ExplorerConnection_Update(ICommand command, ref CommandStatus status, object instance)
		{
			IDataConnection connection;
			IPopupProvider provider = ExplorerProvider(out connection);
			if (provider == null)
				command.Enabled = false;
			else
				status = provider.UpdateCommand(command, connection);
			command.Visible = true;
		}

		static void ExplorerConnection_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			IDataConnection connection;
			IPopupProvider provider = ExplorerProvider(out connection);
			if (provider != null)
				status = provider.InvokeCommand(command, connection);
		}
	}
}
