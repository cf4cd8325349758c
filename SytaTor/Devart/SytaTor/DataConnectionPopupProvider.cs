/*
 * Supplies the context-menu commands for data connections and for lists of them. Three commands
 * (modify, open/close and group objects) are handled here by registered handlers, and commands
 * accepted by IsStatic go to the base class. Every other command is forwarded to the popup
 * provider registered for the connection's support type. That path runs from GetPopupCommands,
 * InvokeCommand or UpdateCommand into DynamicFillItemOperation, which picks the single-item or
 * list route. It then goes to FilterOperation, which requires one shared support type, and on to
 * CoreDynamicFillItemOperation, which looks up and calls that provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Utils;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor
{
	public class DataConnectionPopupProvider : PopupProvider
	{
		private const int CommandWeight = 500;
		private const int GroupWeight = CommandWeight * 3;
		/// <summary>
		/// Chooses which provider call is made: Default gathers command lists into an ArrayList,
		/// while Invoke and Update yield a CommandStatus.
		/// </summary>
		private enum ItemOperation { Default, Invoke, Update }

		public DataConnectionPopupProvider()
			: base(typeof(DataConnection), string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// Registers each static command with its info and with an execute handler and an update
		/// handler.
		/// </summary>
		protected override void Initialize(string commandGroup, string commandPrefix)
		{
			RegisterCommandInfo("ModifyConnection", "SytaTor", 470, CommandBarControlType.Button);
			RegisterCommandHandlers("ModifyConnection", "SytaTor", new CommandHandler(OnModifyConnection), new CommandHandler(OnUpdateModifyConnection));
			RegisterCommandInfo("OpenConnection", "SytaTor", 480, CommandBarControlType.Button);
			RegisterCommandHandlers("OpenConnection", "SytaTor", new CommandHandler(OnOpenConnection), new CommandHandler(OnUpdateOpenConnection));
			RegisterCommandInfo("GroupConnectionObjects", "SytaTor", 530, CommandBarControlType.Button);
			RegisterCommandHandlers("GroupConnectionObjects", "SytaTor", new CommandHandler(OnExecuteGroupConnectionObjects), new CommandHandler(OnUpdateGroupConnectionObjects));
		}

		public override IList<CommandInfo> GetPopupCommands(object item, ICommand command)
		{
			IList<CommandInfo> list = null;
			// Invalid items get no commands, so null is returned; passing false lets lists of
			// connections through.
			if (IsValid(item, false))
			{
				list = base.GetPopupCommands(item, command);
				if (item is IDataConnection || item is IList)
				{
					// Dynamic commands from the support-type provider are appended after the base
					// commands, and the list is created if the base returned none.
					var commands = DynamicFillItemOperation(item, command, ItemOperation.Default) as IList;
					if (commands != null)
					{
						if (list == null)
							list = new List<CommandInfo>(commands.Count);
						foreach (CommandInfo info in commands)
							list.Add(info);
					}
				}
			}
			return list;
		}

		public override CommandStatus InvokeCommand(ICommand command, object instance)
		{
			// Commands named in IsStatic go to the base class; all others are dispatched to the
			// support-type provider through the matching ItemOperation.
			if (IsStatic(command))
				return base.InvokeCommand(command, instance);
			else
				return (CommandStatus)DynamicFillItemOperation(instance, command, ItemOperation.Invoke);
		}

		public override CommandStatus UpdateCommand(ICommand command, object instance)
		{
			if (IsStatic(command))
				return base.UpdateCommand(command, instance);
			else
				return (CommandStatus)DynamicFillItemOperation(instance, command, ItemOperation.Update);
		}

		private static void CloseConnection(IDataConnection dataConnection)
		{
			if (dataConnection.IsOpen)
			{
				// Stop sits in finally so the wait indicator ends even if Close throws; a
				// connection that is not open gets a refresh of its parent hierarchy instead.
				ServiceManager.Wait.Start();
				try
				{
					dataConnection.Close();
				}
				finally
				{
					ServiceManager.Wait.Stop();
				}
			}
			else
				dataConnection.ParentHierarchy.StartRefresh(dataConnection);
		}

		private bool IsStatic(ICommand command)
		{
			return (command.Name ==	"ModifyConnection" ||
					command.Name == "OpenConnection" ||
					command.Name == "GroupConnectionObjects" ||
					command.Name.StartsWith("AddToProject"));
		}

		/// <summary>
		/// With single true, only a lone DataConnection can pass. For a list, a non-DataConnection
		/// element keeps the previous result: [valid, other] gives true, but [other, valid] breaks
		/// at once with false. An empty list gives false.
		/// </summary>
		private bool IsValid(object instance, bool single)
		{
			bool isOk = false;
			var connection = instance as DataConnection;
			if (connection != null)
			{
				isOk = (connection != null && connection.IsValid &&
					   !connection.CouldNotBeOpened && connection.ConnectionSupport != null);
			}
			else if (!single)
			{
				IList list = instance as IList;
				if (list != null)
				{
					foreach (object obj in list)
					{
						connection = obj as DataConnection;
						if (connection != null)
						{
							isOk = (connection != null && connection.IsValid &&
								   !connection.CouldNotBeOpened && connection.ConnectionSupport != null);
						}
						if (!isOk)
							break;
					}
				}
			}
			return isOk;
		}

		private object DynamicFillItemOperation(object instance, ICommand command, ItemOperation operation)
		{
			// Default starts from an empty ArrayList; Invoke and Update start from Enabled.
			object commandStatus = null;
			if (operation == ItemOperation.Default)
				commandStatus = new ArrayList();
			else
				commandStatus = CommandStatus.Enabled;
			if (instance is IDataConnection)
			{
				object status = FilterOperation(instance, command, operation);
				if (status != null)
				{
					if ((operation == ItemOperation.Default) && (status != null))
						((ArrayList)commandStatus).AddRange((ICollection)status);
					else
						commandStatus = status;
				}
			}
			else
			{
				// For Invoke, the whole list is handed to one provider call and its result is
				// returned. For Update, an Unchanged result is returned as is; otherwise each
				// element is asked again.
				if (operation != ItemOperation.Default)
				{
					CommandStatus listStatus = (CommandStatus)FilterOperation(instance, command, operation);
					if (listStatus == CommandStatus.Unchanged || operation == ItemOperation.Invoke)
						return listStatus;
				}
				foreach (object obj in (IList)instance)
				{
					if (!(obj is IDataConnection))
					{
						// Any element that is not a connection discards the gathered result:
						// Default returns null, and the other operations fall back to Enabled
						// below.
						commandStatus = null;
						break;
					}
					object status = FilterOperation(obj, command, operation);
					if (status != null)
					{
						if (operation == ItemOperation.Default)
							((ArrayList)commandStatus).AddRange((ICollection)status);
						else
						{
							// In Update, the first element whose status is not Unchanged decides
							// the result.
							commandStatus = status;
							if ((CommandStatus)commandStatus != CommandStatus.Unchanged)
								break;
						}
					}
				}
			}
			if (commandStatus == null && operation != ItemOperation.Default)
				commandStatus = CommandStatus.Enabled;
			return commandStatus;
		}

		/// <summary>
		/// For a list, every element must be a DataConnection whose support is available and of the
		/// same runtime type. Otherwise the command is hidden and Unchanged is returned. The whole
		/// list then goes to the provider of that one type.
		/// </summary>
		private object FilterOperation(object instance, ICommand command, ItemOperation operation)
		{
			IList connectionList = instance as IList;
			if (connectionList != null && connectionList.Count > 0)
			{
				IDataConnectionSupport support = null;
				DataConnection connection = null;
				Type supportType = null;
				CommandStatus state = CommandStatus.Unchanged;
				foreach (object obj in connectionList)
				{
					support = null;
					connection = obj as DataConnection;
					if (connection != null)
					{
						// During Update, support is read only if it was already created, so
						// refreshing menu state does not bring it into being.
						if (operation != ItemOperation.Update || connection.IsConnectionSupportCreated)
							support = connection.ConnectionSupport;
					}
					if (support == null)
					{
						command.Visible = false;
						return state;
					}
					if (supportType == null)
						supportType = support.GetType();
					else
						if (supportType != support.GetType())
					{
						command.Visible = false;
						return state;
					}
				}
				if (state == CommandStatus.Unchanged)
					return (CommandStatus)CoreDynamicFillItemOperation(supportType, instance, command, operation);
			}
			else
			{
				DataConnection dataConnection = instance as DataConnection;
				// A single connection is dispatched by the runtime type of its support; anything
				// else falls back to null or Enabled.
				if (dataConnection != null && (operation != ItemOperation.Update || dataConnection.IsConnectionSupportCreated))
					return CoreDynamicFillItemOperation(dataConnection.ConnectionSupport.GetType(), instance, command, operation);
			}
			if (operation == ItemOperation.Default)
				return null;
			else
				return CommandStatus.Enabled;
		}

		private object CoreDynamicFillItemOperation(Type connectionSupportType, object instance, ICommand command, ItemOperation operation)
		{
			// Providers are looked up by support type; if none is found, Default yields null and
			// the other operations yield Enabled.
			IPopupProvider popupProvider = ServiceManager.CommandBars.GetPopupProvider(connectionSupportType);
			if (popupProvider != null)
			{
				switch (operation)
				{
					case ItemOperation.Default:
						return popupProvider.GetPopupCommands(instance, command);
					case ItemOperation.Invoke:
						return popupProvider.InvokeCommand(command, instance);
					case ItemOperation.Update:
						return popupProvider.UpdateCommand(command, instance);
				}
			}
			if (operation == ItemOperation.Default)
				return null;
			else
				return CommandStatus.Enabled;
		}
		#region Update and Invoke static commands handlers
		private void OnUpdateGroupConnectionObjects(ICommand cmd, ref CommandStatus state, object item)
		{
			IDataConnection dataConnection = item as IDataConnection;
			if (dataConnection != null)
			{
				// Enabled only for a valid connection whose server reports
				// GroupByObjectsSupported, and visibility follows. The check mark mirrors the
				// current grouping setting.
				cmd.Enabled = IsValid(item, false) && dataConnection.ConnectionSupport.ServerInformation.IsPropertySupported("GroupByObjectsSupported");
				cmd.Visible = cmd.Enabled;
				if (cmd.Enabled)
				{
					cmd.Checked = dataConnection.GroupObjects;
				}
			}
			else
				cmd.Visible = false;
		}

		private void OnExecuteGroupConnectionObjects(ICommand cmd, ref CommandStatus state, object item)
		{
			IDataConnection dataConnection = item as IDataConnection;
			// Toggles object grouping on the connection.
			dataConnection.GroupObjects = !dataConnection.GroupObjects;
		}

		private void OnUpdateModifyConnection(ICommand cmd, ref CommandStatus state, object item)
		{
			// Passing true means a list selection never enables ModifyConnection.
			cmd.Enabled = IsValid(item, true);
			cmd.Visible = cmd.Enabled;
		}

		private void OnModifyConnection(ICommand cmd, ref CommandStatus state, object item)
		{
			IDataConnection dataConnection = item as IDataConnection;
			ArrayList savObjsInfo = new ArrayList();
			// Collects open documents that use this connection's support, are modified and cannot
			// switch connection, because modifying the connection would affect them.
			foreach (IDocument document in ServiceManager.Documents)
			{
				IConnectable doc = document as IConnectable;
				if (doc != null && doc.ConnectionSupport == dataConnection.ConnectionSupport &&
					document.Modified && !doc.AllowChangeConnection)
				{
					savObjsInfo.Add(document);
				}
			}

			if (savObjsInfo.Count > 0)
			{
				int messageState = ServiceManager.Messages.ShowCustomMessage(null, CommonServicesSR.SaveModifiedObjects, ServiceManager.Messages.DefaultCaption,
				   new string[3] { GlossaryRes.YesButton, GlossaryRes.NoButton, GlossaryRes.CancelButton }, 0, 2, MessageBoxIcon.Question);
				// Buttons are indexed Yes 0, No 1, Cancel 2. A result of 2 or -1 aborts, Yes saves
				// first and aborts if saving fails, and No continues without saving.
				if (messageState == 2 || messageState == -1)
					return;
				if (messageState == 0)
				{
					IDocument[] documentArr = new IDocument[savObjsInfo.Count];
					savObjsInfo.CopyTo(documentArr);
					if (!ServiceManager.Documents.SaveDocuments(documentArr, SaveOptions.Default))
						return;
				}
			}
			// Clears the created flag so that Update calls in FilterOperation stop reading
			// ConnectionSupport for this connection until it is marked created again.
			DataConnectionHelper.SetConnectionSupportCreated(dataConnection, false);
			ServiceManager.GetService<IDataConnectionService>().ModifyConnection(dataConnection);
		}

		private void OnUpdateOpenConnection(ICommand cmd, ref CommandStatus state, object item)
		{
			bool isValid = IsValid(item, false);
			if (isValid)
			{
				IDataConnection dataConnection = item as IDataConnection;
				if (dataConnection != null)
				{
					// A single connection toggles the label between Close and Open.
					cmd.Text = dataConnection.IsOpen ? CommonServicesSR.DataConnection_Close : CommonServicesSR.DataConnection_Open;
				}
				else
				{
					IList list = item as IList;
					if (list != null)
					{
						for (int i = 0; i < list.Count; i++)
						{
							dataConnection = list[i] as IDataConnection;
							// A list keeps the command only when every element is an open
							// connection, and then it is labelled Close. Any closed or
							// non-connection element disables and hides it.
							if (dataConnection == null || !dataConnection.IsOpen)
							{
								isValid = false;
								break;
							}
						}
						if (isValid)
							cmd.Text = CommonServicesSR.DataConnection_Close;
					}
				}
			}
			cmd.Enabled = isValid;
			cmd.Visible = cmd.Enabled;
		}

		private void OnOpenConnection(ICommand cmd, ref CommandStatus state, object item)
		{
			IDataConnection dataConnection = item as IDataConnection;
			if (dataConnection != null)
				CloseConnection(dataConnection);
			else
			{
				IList list = item as IList;
				if (list != null)
				{
					// Each selected connection is closed, or refreshed if it is not open, one
					// after another.
					for (int i = 0; i < list.Count; i++)
						CloseConnection((IDataConnection)list[i]);
				}
			}
		}
		#endregion
	}
}
