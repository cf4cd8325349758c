/*
 * Keeps the user's database connections in a list that also serves as the top level of an explorer
 * tree, and stores that list under the current user's registry. The constructor registers popup
 * providers and hooks IDE closing and module unloading, then loads connections from numbered
 * subkeys. Each insert or remove on the underlying list runs OnInsertComplete or OnRemoveComplete,
 * which raise the connection events and the tree's node events, except while ChangeConnectionIndex
 * sets _ignoreEvents during drag-and-drop reordering. PromptAndAddConnection, ModifyConnection,
 * RemoveConnection and Unload write the list back with SaveConnections, which replaces every
 * stored subkey. Editor forms come from CreateEditorFormInstance, chosen by how many providers are
 * installed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using JallaRel.DbTools.Data;
using Devart.Shell;
using Devart.Shell.UI;
using Microsoft.Win32;

namespace Devart.SytaTor
{

	/// <summary>
	/// Deriving from CollectionBase means every List.Add, Insert and Remove below goes through the
	/// OnInsertComplete and OnRemoveComplete overrides.
	/// </summary>
	public class DataConnectionService : CollectionBase, IDataConnectionService, IHierarchyDropTarget, 
										IPropertyProvider
	{
		#region Constructors
		/// <summary>
		/// LoadConnections runs last, while the constructor is still executing, so no outside code
		/// can have subscribed to ConnectionAdded or NodeAdded yet; loading therefore raises no
		/// events to listeners.
		/// </summary>
		public DataConnectionService()
		{
            ServiceManager.CommandBars.RegisterPopupProvider(typeof(DataConnectionService), new ConnectionServicePopupProvider());
            ServiceManager.CommandBars.RegisterPopupProvider(typeof(DataConnection), new DataConnectionPopupProvider());
            ServiceManager.Shell.IdeClosing += new IdeClosingEventHandler(OnIdeClosing);
            ServiceManager.Shell.ModulesUnloading += new ModulesUnloadingEventHandler(OnModulesUnloading);

			LoadConnections();
		}
		#endregion


		#region Properties
		/// <summary>
		/// Casts the stored item; an index outside 0 to Count-1 makes CollectionBase throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public IDataConnection this[int index]
		{
			get
			{
				return (IDataConnection)List[index];
			}
		}

		/// <summary>
		/// Outside DeveloperStudio the fixed root is used, giving "Software\Devart\sytaTor
		/// Fusion\Common\Connections" after Path.Combine adds the separator.
		/// </summary>
		internal static string RegistryKeyPath
		{
			get
			{
				string RegistryRoot = ServiceManager.Shell.IdeType == IdeType.DeveloperStudio ? ServiceManager.Shell.RegistryRoot : "Software\\Devart\\sytaTor Fusion\\Common";
				return Path.Combine(RegistryRoot, "Connections");
			}
		}
		#endregion


		#region Connections
		/// <summary>
		/// Same search as the private overload, with the haveName result discarded.
		/// </summary>
		public IDataConnection FindConnection(Guid provider, string connectionString, string name)
		{
			bool haveName;

			return FindConnection(provider, connectionString, name, out haveName);
		}

		/// <summary>
		/// The explorer's current connection is checked first, and it matches on provider and login
		/// alone, ignoring name. Otherwise the registered service's connections are scanned in
		/// order. haveName becomes true as soon as one connection is examined with a non-empty
		/// name, whether or not it matches. For example, with name "A" and one stored connection
		/// "B" that has an equivalent login, the result is null and haveName is true.
		/// </summary>
		private IDataConnection FindConnection(Guid provider, string connectionString, string name, out bool haveName)
		{
			haveName = false;
			IExplorerService explorer = ServiceManager.GetService<IExplorerService>();
			IDataConnection current = explorer == null ? null : explorer.CurrentConnection;
			if (current != null && current.Provider == provider && current.ConnectionSupport.LoginEquivalentTo(connectionString))
				return current;

			foreach (IDataConnection connection in (IEnumerable)ServiceManager.GetService<IDataConnectionService>())
			{
				bool equivalent = connection.Provider == provider && connection.ConnectionSupport.LoginEquivalentTo(connectionString);
				if (!String.IsNullOrEmpty(name))
				{
					haveName = true;
					if (connection.Name == name && equivalent)
						return connection;
				}
				else if (equivalent)
					return connection;
			}
			return null;
		}

		/// <summary>
		/// With find false, haveName stays false, so a non-empty name is always applied as given.
		/// </summary>
		public IDataConnection CreateConnection(Guid provider, string connectionString, string name, bool find)
		{
			IDataConnection connection = null;
			bool haveName = false;

			if (find)
			{
				connection = FindConnection(provider, connectionString, name, out haveName);
				if (connection != null)
					return connection;
			}
			
			// The provider's "DataConnectionSupport" object is created and handed to
			// AddConnection, which appends it through List.Add and so raises the added events.
			// Naming it, below, saves the list to the registry.
			IDataConnectionSupport connectionSupport = (IDataConnectionSupport)ServiceManager.GetService<IDatabaseProviderService>()[provider].CreateObject("DataConnectionSupport");
			connectionSupport.ConnectionString = connectionString;
			connection = ServiceManager.GetService<IDataConnectionService>().AddConnection(connectionSupport);
			// The caller's name is used only when no search saw a named candidate. Otherwise, for
			// example when a search for "A" examined existing connections without a match, the
			// connection gets a unique name built from the support's default name.
			if (!String.IsNullOrEmpty(name) && !haveName)
		        connection.Name = name;
			else
				connection.Name = SytaTorUtils.MakeUniqueName(connection, ((DataConnectionSupport)connectionSupport).GetDefaultName());
			return connection;
		}

		/// <summary>
		/// ParentHierarchy is set before List.Add so that ConnectionAdded and NodeAdded handlers
		/// already see the parent. Nothing is saved here.
		/// </summary>
		public IDataConnection AddConnection(IDataConnectionSupport connectionSupport)
		{
			IDataConnection connection = new DataConnection(this, connectionSupport);
			connection.ParentHierarchy = this;

			List.Add(connection);

			return connection;
		}

		/// <summary>
		/// Asks Yes/No/Cancel for each connection with an open transaction. Result 0 commits, 1
		/// rolls back, and any other result throws OperationAbortedException. That stops the loop,
		/// so connections earlier in the list have already been committed or rolled back.
		/// </summary>
		public void FinishPendingTransactions()
		{
		    foreach (DataConnection connection in this)
			{
				if (connection.InTransaction)
				{
                    int result = ServiceManager.Messages.ShowCustomMessage(null,
                      string.Format(DbStringsRes.DataConnectionSupport_CommitOnClose, connection.Name), Application.SafeTopLevelCaptionFormat,
                      new string[] { GlossaryRes.YesButton, GlossaryRes.NoButton, GlossaryRes.CancelButton },
                      0, 2, MessageBoxIcon.Question);
        			if(result == 0)
		        		connection.ConnectionSupport.Commit();
                    else if(result == 1)
		                connection.ConnectionSupport.Rollback();
		            else
				        throw new OperationAbortedException();
				}
			}
        }

		/// <summary>
		/// Returns null without opening an editor when no provider is installed;
		/// CreateEditorFormInstance would otherwise throw in that case.
		/// </summary>
		public virtual IDataConnection PromptAndAddConnection(Guid targetProvider)
		{
		    IDatabaseProviderService providers = ServiceManager.GetService<IDatabaseProviderService>();
			if (providers.Count == 0)
			{
                ServiceManager.Messages.ShowMessage(null, CommonServicesSR.IdeDataConnectionService_NoProviders, CommonServicesSR.ExplorerCaption);
				return null;
			}

			IDataConnection newConnection = InternalCreateConnection(targetProvider);
			if (newConnection != null)
			{
				newConnection.ParentHierarchy = this;
				// Adds directly rather than through AddConnection, because the editor form built
				// the connection object itself.
				List.Add(newConnection);
				IConnectable doc = DocumentUtils.GetConnectable();
				// When the active connectable document uses this same support, the connection
				// isn't open and the document connects on activation, the status refresh is
				// skipped.
				bool connectChilds = doc != null && doc.ConnectionSupport == newConnection.ConnectionSupport &&
									 !newConnection.IsOpen && doc.ConnectOnActivate;
				if (!connectChilds)
				    UpdateNodeStatus(newConnection);
				SaveConnections();

				ServiceManager.Output.OutputString("General", string.Format(CommonServicesSR.ConnectionAdded, newConnection.Name), false);
			}
			return newConnection;
		}

		/// <summary>
		/// Old name, open state, connection string, schema type and Unicode flag are captured
		/// before the editor runs, because the editor may change the connection in place or hand
		/// back a different object through ref. GetProperty("Unicode") must return a boxed bool, or
		/// the cast throws.
		/// </summary>
		public virtual void ModifyConnection(IDataConnection connection)
		{
			IDataConnection newConnection = connection;
			string oldName = connection.Name;
			bool oldIsOpen = connection.IsOpen;
			string oldConnectionString = connection.ConnectionSupport.ConnectionString;
			SchemaType oldSchemaType = connection.ConnectionSupport.SchemaType;
			bool oldUnicode = (bool)connection.ConnectionSupport.GetProperty("Unicode");

			if (InternalModifyConnection(ref newConnection))
			{
				// If the login changed, documents bound to the old support that can't switch
				// connection are collected first and closed in one call after the loop, so the
				// Documents collection isn't closed from while it is being enumerated.
				bool loginChanged = !newConnection.ConnectionSupport.LoginEquivalentTo(oldConnectionString);
				if (loginChanged)
				{
					ArrayList docs = new ArrayList();
					foreach (IDocument doc in ServiceManager.Documents)
					{
						IConnectable connectable = doc as IConnectable;
						if (connectable != null && connectable.ConnectionSupport == connection.ConnectionSupport && !connectable.AllowChangeConnection)
						{
							docs.Add(connectable);
						}
					}
					if (docs.Count > 0)
					{
						IDocument[] documents = new IDocument[docs.Count];
						docs.CopyTo(documents);
						ServiceManager.Documents.CloseDocuments(documents, SaveOptions.None);
					}
				}

				// When the editor returned a different object, the original keeps its place in the
				// list and takes over the new support. If the user declines the delete
				// confirmation, the method returns without saving, though documents may already
				// have been closed above.
				if (newConnection != connection)
				{
					if (!connection.ConfirmDeleteNode())
						return;

					((DataConnection)connection).AssignConnectionSupport(newConnection.ConnectionSupport);
				}

				// Changing the schema type or the Unicode flag also counts as a login change. For
				// a connection that was open, SuppressConnectForm is then set.
				loginChanged = loginChanged || newConnection.ConnectionSupport.SchemaType != oldSchemaType ||
					(bool)newConnection.ConnectionSupport.GetProperty("Unicode") != oldUnicode;

				if (loginChanged && oldIsOpen)
					connection.SuppressConnectForm = true;

				SaveConnections();

				// A changed name produces the rename message, otherwise the plain modified
				// message.
				if (oldName != connection.Name)
					ServiceManager.Output.OutputString("General", string.Format(CommonServicesSR.ConnectionModifiedRename, oldName, connection.Name), false);
				else
					ServiceManager.Output.OutputString("General", string.Format(CommonServicesSR.ConnectionModified, oldName), false);
			}
		}

		/// <summary>
		/// A connection that isn't in the list is ignored. The support is disposed only if it was
		/// already created, so removal never forces it to be created. List.Remove raises
		/// ConnectionRemoved and NodeDeleted before the list is saved.
		/// </summary>
		public void RemoveConnection(IDataConnection connection)
		{
			if (!List.Contains(connection))
				return;				

			if (((DataConnection)connection).IsConnectionSupportCreated)
				connection.ConnectionSupport.Dispose();
			List.Remove(connection);
			SaveConnections();

			ServiceManager.Output.OutputString("General", string.Format(CommonServicesSR.ConnectionRemoved, connection.Name), false);
		}
		
		/// <summary>
		/// Cancel returns null; any other dialog result returns the form's SelectedConnection.
		/// </summary>
		public IDataConnection ManageConnections(Guid providerId, IDataConnection currentConnection)
		{
			ConnectionManagerForm conMan = new ConnectionManagerForm(providerId, currentConnection);
			DialogResult dr = conMan.ShowDialog(ServiceManager.Windows.DialogOwner);

			if (dr == DialogResult.Cancel)
				return null;

			return conMan.SelectedConnection;
		}
		#endregion


		#region Save/Load Connections
		/// <summary>
		/// Every registry step is wrapped separately: a failure is traced and that step is skipped,
		/// so one bad entry doesn't stop the rest from loading.
		/// </summary>
		private void LoadConnections()
		{
			RegistryKey rootKey = null;
			try
			{
				rootKey = Registry.CurrentUser.OpenSubKey(RegistryKeyPath, false);
			} 
			catch (Exception ex)
			{
				Devart.Shell.Utils.Tracer.WriteException(ex);
			}
			if (rootKey == null)
				return;

			try
			{
				string[] subKeyNames = null;
				try
				{
					subKeyNames = rootKey.GetSubKeyNames();
				}
				catch (Exception ex1)
				{
					Devart.Shell.Utils.Tracer.WriteException(ex1);
				}
				if ((subKeyNames != null) && (subKeyNames.Length > 0))
				{
					// The subkeys are sorted with StringToIntComparer before loading. List order
					// therefore follows that comparer's ordering of the names SaveConnections
					// writes as 0, 1, 2 and so on.
					Array.Sort(subKeyNames, new Devart.Shell.Utils.StringToIntComparer());
					for (int i = 0; i < subKeyNames.Length; i++)
					{
						RegistryKey key = null;
						try
						{
							key = rootKey.OpenSubKey(subKeyNames[i]);
						}
						catch (Exception ex2)
						{
							Devart.Shell.Utils.Tracer.WriteException(ex2);
						}
						if (key != null)
						{
							try
							{
								// A key whose DataConnection constructor throws is skipped, and
								// the key is closed in finally either way.
								IDataConnection conn = new DataConnection(this, key);
								conn.ParentHierarchy = this;
								List.Add(conn);							
							} 
							catch (Exception ex3)
							{
								Devart.Shell.Utils.Tracer.WriteException(ex3);
							}
							finally
							{
								key.Close();
							}
						}
					}
				}
			}
			finally
			{
				// rootKey is closed even when loading throws.
				rootKey.Close();
			}
		}
		
		/// <summary>
		/// CreateSubKey opens the key, or creates it if missing. Every existing subkey is deleted
		/// first. If any deletion throws ArgumentException or IOException, the method returns at
		/// once and writes nothing in that call.
		/// </summary>
		public void SaveConnections()
		{
			RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(RegistryKeyPath);
			if (rootKey != null)
			{
				string[] subKeyNames = rootKey.GetSubKeyNames();
				foreach (string s in subKeyNames)
				{
					try
					{
						rootKey.DeleteSubKeyTree(s);
					}
					catch (System.ArgumentException aex)
					{
						Devart.Shell.Utils.Tracer.WriteException(aex);
						return;
					}
					catch (IOException ex)
					{
						Devart.Shell.Utils.Tracer.WriteException(ex);
						return;
					}
				}

				try
				{
					// Writes one subkey per list position, named by its index, so list order is
					// the stored order. If an IO or security error occurs, the subkeys already
					// written stay and the rest are not written. Other exceptions propagate, and
					// rootKey is closed in finally.
					for (int i = 0; i < List.Count; i++)
					{
						IDataConnection connection = (IDataConnection)List[i];
						using (RegistryKey key = rootKey.CreateSubKey(i.ToString()))
						{
							connection.SaveOptions(key);
						}
					}
				}
				catch (IOException ex)
				{
					Devart.Shell.Utils.Tracer.WriteException(ex);
				}
				catch (System.Security.SecurityException ex)
				{
					Devart.Shell.Utils.Tracer.WriteException(ex);
				}
				finally
				{
					rootKey.Close();
				}
			}
		}
		#endregion


		#region Connect UI
		/// <summary>
		/// The form is disposed in finally even if CreateConnection throws. An
		/// OperationAbortedException from CreateEditorFormInstance propagates to the caller. The
		/// form must derive from Form for the Dispose cast.
		/// </summary>
		protected IDataConnection InternalCreateConnection(Guid targetProvider)
		{
			IDataConnection newConnection = null;
			IDataConnectionEditorForm form = null;
			try
			{
				form = CreateEditorFormInstance();
				if (form != null)
					newConnection = form.CreateConnection(targetProvider);
			}
			finally
			{
				if (form != null)
				{
					(form as Form).Dispose();
					form = null;
				}
			}
			return newConnection;
		}

		/// <summary>
		/// Same pattern as InternalCreateConnection. The ref parameter lets the editor replace the
		/// connection object, and the return value reports whether anything was changed.
		/// </summary>
		protected bool InternalModifyConnection(ref IDataConnection connection)
		{
			bool changed = false;
			IDataConnectionEditorForm form = null;
			try
			{
				form = CreateEditorFormInstance();
				if (form != null)
					changed = form.ModifyConnection(ref connection);
			}
			finally
			{
				if (form != null)
				{
					(form as Form).Dispose();
					form = null;
				}
			}
			return changed;
		}

        /// <summary>
        /// With no providers it shows a warning and throws OperationAbortedException. With exactly
        /// one provider it uses SqlConnectionEditorForm, and with more it uses
        /// MultiProviderConnectionEditorForm.
        /// </summary>
        protected IDataConnectionEditorForm CreateEditorFormInstance()
		{
		    IDatabaseProviderService providers = ServiceManager.GetService<IDatabaseProviderService>();
			if (providers.Count == 0)
			{
                ServiceManager.Messages.ShowWarning(null, CommonServicesSR.IdeDataConnectionService_NoProviders);	
				throw new OperationAbortedException();
			}
			if (providers.Count == 1)
				return new SqlConnectionEditorForm();
			return new MultiProviderConnectionEditorForm();
		}
		#endregion


		#region Events
		/// <summary>
		/// Skipped entirely while _ignoreEvents is set. Exceptions from ConnectionAdded handlers go
		/// to HandleException instead of escaping; an exception escaping this override would make
		/// CollectionBase undo the insert and rethrow.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			if (_ignoreEvents)
				return;

			IDataConnection connection = (IDataConnection)value;
			if (ConnectionAdded != null)
			{
				try
				{
					ConnectionAdded(this, connection);
				}
				catch(Exception ex)
				{
					ServiceManager.HandleException(this, ex);
				}
			}

			// NodeAdded is raised only if a data provider exists for the connection's provider.
			IDataProvider dataProvider = ((IDataProviderService)ServiceManager.GetService<IDatabaseProviderService>()).GetDataProvider(connection.Provider);
			if (dataProvider != null)
			{
				INode prevItem = null;
				if (index > 0)
				{
					// Scans back for the nearest earlier connection whose provider is known, so
					// the tree places the node after a node it actually shows. For example, in [A
					// known, B unknown, C new at index 2], prevItem is A; if no such connection
					// exists, prevItem stays null.
					for (int i = index - 1; i >= 0 && prevItem == null; i--)
					{
						prevItem = (INode)List[i];
						if (((IDataProviderService)ServiceManager.GetService<IDatabaseProviderService>()).GetDataProvider(((IDataConnection)prevItem).Provider) == null)
							prevItem = null;
					}
				}

				RaiseNodeAdded(null, prevItem, connection);
			}
		}

		/// <summary>
		/// Like OnInsertComplete, but NodeDeleted is raised whatever the provider.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			if (_ignoreEvents)
				return;

			if (ConnectionRemoved != null)
			{
				try
				{
					ConnectionRemoved(this, (IDataConnection)value);
				}
				catch(Exception ex)
				{
					ServiceManager.HandleException(this, ex);
				}
			}

			RaiseNodeDeleted((INode)value);
		}

		/// <summary>
		/// Moves prevConn to sit just after currConn, or to the front when currConn is null or not
		/// in the list (index -1 becomes 0). Trace: in [A,B,C,D] with currConn B and prevConn D,
		/// ind 1 becomes 2, removing D gives [A,B,C], and the insert gives [A,B,D,C]. With currConn
		/// C and prevConn A, ind stays 2, removing A gives [B,C,D], and the result is [B,C,A,D].
		/// _ignoreEvents suppresses the added and deleted events for this remove and insert.
		/// </summary>
		private void ChangeConnectionIndex(IDataConnection currConn, IDataConnection prevConn)
		{
			_ignoreEvents = true;
			try
			{
				int ind = List.IndexOf(currConn);
				if (ind == -1 || List.IndexOf(prevConn) > ind)
					ind++;
				List.Remove(prevConn);
				
				if (ind < List.Count)
					List.Insert(ind, prevConn);
				else
					List.Add(prevConn);
			}
			finally
			{
				_ignoreEvents = false;
			}
		}

		public event ConnectionEventHandler ConnectionAdded;
		public event ConnectionEventHandler ConnectionRemoved;
		#endregion


		/// <summary>
		/// Saves first, then closes each connection. Close errors are traced so later connections
		/// are still handled, while errors from Dispose propagate. _unloading is true only for the
		/// duration and is reset in finally.
		/// </summary>
		public void Unload()
		{
			_unloading = true;
			try
			{
				SaveConnections();
				foreach (DataConnection conn in List)
				{
					try
					{
						conn.Close();
					}
					catch(Exception ex)
					{
						Shell.Utils.Tracer.WriteException(ex);
					}
					if (conn.IsConnectionSupportCreated)
						conn.ConnectionSupport.Dispose();
				}

			}
			finally
			{
				_unloading = false;
			}
		}

		/// <summary>
		/// Does nothing if another handler already cancelled. An OperationAbortedException from
		/// PrepareClose becomes a cancel.
		/// </summary>
		private void OnIdeClosing(ref bool cancel)
		{
			if (cancel)
				return;

			try
			{
				ConnectionWrapper.PrepareClose();
			}
			catch (OperationAbortedException)
			{
				cancel = true;
			}
		}

		/// <summary>
		/// If the user picks Cancel in FinishPendingTransactions, the OperationAbortedException
		/// propagates out of this handler.
		/// </summary>
		private void OnModulesUnloading()
		{
			FinishPendingTransactions();
		}

		/// <summary>
		/// A null connection is ignored. Otherwise the connection is collapsed and NodeChanged is
		/// raised so the tree redraws it.
		/// </summary>
		private void CollapseConnection(IDataConnection connection)
		{
			if (connection != null)
			{
				connection.IsExpanded = false;
				UpdateNodeStatus(connection);
			}
		}

		/// <summary>
		/// Registers the commands, then places NewConnectionNew and ConnectionManager on both the
		/// "CRDatabaseMenu" and "Connection" bars. It also creates the Connection toolbar holding
		/// the ConnectionList combo box.
		/// </summary>
		public static void SetupUI()
		{
			ICommandService commands = ServiceManager.Commands;
			ICommandBarService commandBars = ServiceManager.CommandBars;

			commands.AddCommand("ConnectionList", "SytaTor", null, CommonServicesSR.DocumentsService_Connection, CommonServicesSR.DocumentsService_DocumentConnection, -1, CommandBehaviour.CanRepeat | CommandBehaviour.NoKeyTracking);
			
			commands.AddCommand("NewConnectionNew",	"SytaTor", "Database", CommonServicesSR.NewConnectionNewCmdText,	CommonServicesSR.NewConnectionCmdToolTip,	1010,		CommandBehaviour.Default);
			commands.AddCommand("ModifyConnection",	"SytaTor", "Database", CommonServicesSR.DataConnection_Modify,	CommonServicesSR.DataConnection_Modify,	-1,				CommandBehaviour.Default);
			commands.AddCommand("OpenConnection",		"SytaTor", "Database", CommonServicesSR.DataConnection_Open,		CommonServicesSR.DataConnection_Open,	-1,				CommandBehaviour.DefaultItem);
			commands.AddCommand("GroupConnectionObjects",	"SytaTor", "Database", CommonServicesSR.GroupObjects,		CommonServicesSR.GroupObjects,	-1,				CommandBehaviour.DispalyTextOnCustomize);
			commands.AddCommand("ConnectionManager",	"SytaTor", "Database", CommonServicesSR.ConnectionManagerCmdText,	CommonServicesSR.ConnectionManagerCmdToolTip,	1017, CommandBehaviour.Default);

            commandBars.AddBarControl(CommandBarControlType.ButtonControl, "NewConnectionNew", "SytaTor", "CRDatabaseMenu", 510, null);
            commandBars.AddBarControl(CommandBarControlType.ButtonControl, "ConnectionManager", "SytaTor", "CRDatabaseMenu", 520, null);

			commandBars.AddBarControl(CommandBarControlType.ButtonControl, "NewConnectionNew", "SytaTor", "Connection", 410, null);
			commandBars.AddBarControl(CommandBarControlType.ButtonControl, "ConnectionManager", "SytaTor", "Connection", 520, null);

			commandBars.AddCommandBar(CommandBarType.Toolbar, "Connection", CommonServicesSR.Connection, null, 110, true, null, null, Guid.Empty);
			commandBars.AddBarComboBox(CommandBarControlType.ComboBoxControl, "ConnectionList", "SytaTor", "Connection", 510, 150, true);
		}

		/// <summary>
		/// Binds the two commands' handlers, then lets ConnectionWrapper register its own handlers
		/// on the same target.
		/// </summary>
		public static void RegisterCommandHandlers(ICommandTarget commandTarget)
		{
			commandTarget.RegisterCommandHandlers("NewConnectionNew", "SytaTor", NewConnection_Invoke, null);
			commandTarget.RegisterCommandHandlers("ConnectionManager", "SytaTor", ConnectionManager_Invoke, null);

			ConnectionWrapper.Register(commandTarget);
		}
		
		/// <summary>
		/// Goes through the registered service rather than a concrete instance, so a subclass
		/// overriding PromptAndAddConnection is the one called. The returned connection is ignored.
		/// </summary>
		public static void NewConnection_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			IDataConnectionService connectionService = ServiceManager.GetService<IDataConnectionService>();
			connectionService.PromptAndAddConnection(Guid.Empty);
		}

		public static void ConnectionManager_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			IDataConnectionService connectionService = ServiceManager.GetService<IDataConnectionService>();
			connectionService.ManageConnections(Guid.Empty, null);
		}


		#region IHierarchy Members

		public ImageList Images 
		{
			get 
			{
                return ServiceManager.Images.ImageList;
			}
		}

		public IHierarchyWindow HierarchyWindow 
		{
			get 
			{
				return _hierarchyWindow; 
			}
			set 
			{
				_hierarchyWindow = value;
			}
		}

		/// <summary>
		/// Reports false even while a nested refresh started by StartRefresh is running.
		/// </summary>
		public bool IsRefreshing 
		{
			get 
			{
				return false; 
			}
		}

		/// <summary>
		/// Returns the whole collection for any parent, so this hierarchy is one flat level of
		/// connections.
		/// </summary>
		public IList GetChildren(INode parentNode)
		{
			return this;
		}

		public IList GetChildrenRecursive(INode parentNode)
		{
			throw new NotSupportedException();
		}

		public INode GetChild(INode parentNode, int childIndex)
		{
			return this[childIndex];
		}

		public int GetChildCount(INode parentNode)
		{
			return this.Count;
		}

		/// <summary>
		/// A null node is ignored. Existing children are removed first, and an open connection is
		/// pinged, which throws if the connection is no longer usable. The node must be a
		/// DataConnection or the cast throws. Refreshed is raised in finally on every path,
		/// including the early return and failures, and on failure the node's status is updated
		/// before rethrowing.
		/// </summary>
		public void StartRefresh(INode node)
		{
			if (node == null)
				return;
			RaiseNodeChildrenRemoved(node);

			try
			{							
				DataConnection conn = (DataConnection)node;
				if (conn.IsOpen)
					conn.ConnectionSupport.Ping();
				_nestedHierarchy = node.NestedHierarchy;
				// A connection with no object tree below it (its support gives none) is opened here.
				if (_nestedHierarchy == null)
				{
					conn.ConnectionSupport.Open();
					UpdateNodeStatus(node);
					return;
				}
				// Only one nested hierarchy is tracked at a time. The handlers are detached again
				// in OnNestedHierarchyRefreshed.
				_nestedHierarchy.Refreshed += new EventHandler(this.OnNestedHierarchyRefreshed);
				_nestedHierarchy.AsyncError += new EventHandler<HierarchyAsyncErrorEventArgs>(this.OnNestedAsyncError);
				_nestedHierarchy.StartRefresh(null);
			}
			catch(Exception)
			{
				UpdateNodeStatus(node);
				throw;
			}
			finally
			{
				OnRefreshed();
			}
		}

		/// <summary>
		/// Stops any nested refresh and raises Refreshed. The nested handlers stay attached until
		/// that hierarchy raises its own events.
		/// </summary>
		public void StopRefresh()
		{
			if (_nestedHierarchy != null)
				_nestedHierarchy.StopRefresh();
			OnRefreshed();
		}

		public void ClearHierarchy() {}

		public void DeleteNode(INode node)
		{
			node.OnDelete();
		}

		/// <summary>
		/// Returns false for objects that aren't connections, or when the user declines. With
		/// confirm false, deletion goes ahead without a prompt.
		/// </summary>
		public bool DeleteObject(object instance, bool confirm)
		{
			IDataConnection conn = instance as IDataConnection;
			if (conn != null)
			{
				if (!confirm || conn.ConfirmDeleteNode())
				{
					DeleteNode(conn);
					return true;
				}
			}
			return false;
		}

		public void UpdateNodeStatus(INode node)
		{
			if (NodeChanged != null)
			{
				NodeEventArgs args = new NodeEventArgs(this, node);
				NodeChanged(this, args);
			}
		}

		/// <summary>
		/// Matches path exactly against each connection's Text and returns the first match, or
		/// null. exactPath is not used. Expansion, and the NodeChanged it raises, happen only when
		/// the connection isn't already expanded.
		/// </summary>
		public INode ExpandPath(string path, bool expand, bool exactPath)
		{
			foreach (IDataConnection conn in this)
			{
				if (conn.Text == path)
				{
					if (expand && !conn.IsExpanded)
					{
						conn.IsExpanded = true;
						UpdateNodeStatus(conn);
					}
					return conn;
				}
			}
			return null;
		}

		#region Events

		public event EventHandler<NodeAddedEventArgs> NodeMoved;

		public event EventHandler<NodeAddedEventArgs> NodeAdded;
	
		public event EventHandler<NodeEventArgs> NodeChanged;

		public event EventHandler<NodeEventArgs> NodeChildrenInvalidated;

		public event EventHandler<NodeEventArgs> NodeDeleted;

		public event EventHandler<HierarchyAsyncErrorEventArgs> AsyncError;

		public event EventHandler<NodeEventArgs> NodeChildrenRemoved;

		public event EventHandler<NodeEventArgs> RefreshStarted;

		public event EventHandler Refreshed;

		private void RaiseNodeMoved(INode targetNode, INode prevNode, INode node)
		{
			if (this.NodeMoved != null)
			{
				NodeAddedEventArgs eventArgs = new NodeAddedEventArgs(this, targetNode, prevNode, node);
				this.NodeMoved(this, eventArgs);
			}
		}

		private void RaiseNodeAdded(INode targetNode, INode prevNode, INode node)
		{
			if (this.NodeAdded != null)
			{
				NodeAddedEventArgs eventArgs = new NodeAddedEventArgs(this, targetNode, prevNode, node);
				this.NodeAdded(this, eventArgs);
			}
		}

		private void OnNodeChildrenInvalidated(INode node)
		{
			if (this.NodeChildrenInvalidated != null)
			{
				NodeEventArgs eventArgs = new NodeEventArgs(this, node);
				this.NodeChildrenInvalidated(this, eventArgs);
			}
		}

		private void RaiseNodeDeleted(INode node)
		{
			if (this.NodeDeleted != null)
			{
				NodeEventArgs eventArgs = new NodeEventArgs(this, node);
				this.NodeDeleted(this, eventArgs);
			}
		}

		private void OnAsyncError(Exception exception)
		{
			if (this.AsyncError != null)
			{
				this.AsyncError(this, new HierarchyAsyncErrorEventArgs(null, exception, false, null));
			}
		}

		private void RaiseNodeChildrenRemoved(INode node)
		{
			if (this.NodeChildrenRemoved != null)
			{
				NodeEventArgs eventArgs = new NodeEventArgs(this, node);
				this.NodeChildrenRemoved(this, eventArgs);
			}
		}

		private void NodeRefreshStarted(INode node)
		{
			if (this.RefreshStarted != null)
			{
				this.RefreshStarted(this, new NodeEventArgs(this, node));
			}
		}

		private void OnRefreshed()
		{
			if (this.Refreshed != null)
			{
				this.Refreshed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Detaches both handlers and clears the field so the next StartRefresh starts clean.
		/// Removal with a new delegate works because delegates compare equal by target and method.
		/// </summary>
		private void OnNestedHierarchyRefreshed(object sender, EventArgs e)
		{
			if (_nestedHierarchy != null)
			{
				_nestedHierarchy.Refreshed -= new EventHandler(this.OnNestedHierarchyRefreshed);
				_nestedHierarchy.AsyncError -= new EventHandler<HierarchyAsyncErrorEventArgs>(this.OnNestedAsyncError);
				_nestedHierarchy = null;
			}
		}

		/// <summary>
		/// Collapses the explorer's current connection, then detaches exactly as on a normal
		/// finish.
		/// </summary>
		private void OnNestedAsyncError(object sender, AsyncExceptionEventArgs e)
		{
			CollapseConnection(ServiceManager.GetService<IExplorerService>().CurrentConnection);
			OnNestedHierarchyRefreshed(sender, EventArgs.Empty);
		}
		#endregion


		/// <summary>
		/// Set only by ChangeConnectionIndex, so that reordering raises NodeMoved rather than added
		/// and deleted events.
		/// </summary>
		private bool _ignoreEvents = false;
		private IHierarchyWindow _hierarchyWindow = null;
		/// <summary>
		/// Set by StartRefresh and cleared by OnNestedHierarchyRefreshed.
		/// </summary>
		private IHierarchy _nestedHierarchy = null; 
		internal bool _unloading = false;

		#endregion


		#region IHierarchyDropTarget Members

		/// <summary>
		/// Reads the connection carried by each dragged item and sorts the connections by their
		/// current list index, so they come back in list order. A connection not in the list gets
		/// index -1 and sorts first.
		/// </summary>
		private IDataConnection[] GetOrderedDataConnections(IDataObject dataObject)
		{
			IList<IDataObject> dataObjects = (IList<IDataObject>)dataObject.GetData("CF_DATA_OBJECTS");
			int[] dataConnectionIndexes = new int[dataObjects.Count];
			IDataConnection[] dataConnections = new IDataConnection[dataObjects.Count];
			for (int i = 0; i < dataObjects.Count; i++)
			{
				dataConnections[i] = (IDataConnection)dataObjects[i].GetData("CF_META_DATA_CONNECTION");
				dataConnectionIndexes[i] = List.IndexOf(dataConnections[i]);
			}
			Array.Sort<int, IDataConnection>(dataConnectionIndexes, dataConnections);
			return dataConnections;
		}

		/// <summary>
		/// Move is offered when every item in a multi-object drag carries connection data, or when
		/// a single connection is dragged; one item without it gives None. An empty multi-object
		/// list still yields Move because the loop doesn't run. The return value is always 0.
		/// </summary>
		public int DragEnter(IDataObject dataObject, int keyState, INode node, out DragDropEffects effect)
		{
			effect = DragDropEffects.None;
			if (dataObject.GetDataPresent("CF_DATA_OBJECTS"))
			{
				IList<IDataObject> dataObjects = (IList<IDataObject>)dataObject.GetData("CF_DATA_OBJECTS");
				foreach (IDataObject metaDataObject in dataObjects)
					if (!metaDataObject.GetDataPresent("CF_META_DATA_CONNECTION"))
						return 0;

				effect = DragDropEffects.Move;
			}
			else if (dataObject.GetDataPresent("CF_META_DATA_CONNECTION"))
			{
				effect = DragDropEffects.Move;
			}
			return 0;
		}

		public int DragLeave()
		{
			return 0;
		}

		/// <summary>
		/// Same test as DragEnter, but only while hovering over a connection node; over empty space
		/// the effect stays None.
		/// </summary>
		public int DragOver(IDataObject dataObject, int keyState, INode node, out DragDropEffects effect)
		{
			effect = DragDropEffects.None;
			if (node != null && node is IDataConnection)
			{
				if (dataObject.GetDataPresent("CF_DATA_OBJECTS"))
				{
					IList<IDataObject> dataObjects = (IList<IDataObject>)dataObject.GetData("CF_DATA_OBJECTS");
					foreach (IDataObject metaDataObject in dataObjects)
						if (!metaDataObject.GetDataPresent("CF_META_DATA_CONNECTION"))
							return 0;

					effect = DragDropEffects.Move;
				}
				else if (dataObject.GetDataPresent("CF_META_DATA_CONNECTION"))
				{
					effect = DragDropEffects.Move;
				}
			}
			return 0;
		}

		/// <summary>
		/// Accepts a drop on empty space (null node, which moves connections to the front) or on a
		/// connection; any other node does nothing. The new order lives only in memory until the
		/// next SaveConnections call, such as the one in Unload.
		/// </summary>
		public int Drop(IDataObject dataObject, int keyState, INode parentNode, INode node, out DragDropEffects effect)
		{
			effect = DragDropEffects.None;
			IDataConnection targetConnection = node as IDataConnection;
			if (node == null || targetConnection != null)
			{
				if (dataObject.GetDataPresent("CF_DATA_OBJECTS"))
				{
					IDataConnection[] dataConnections = GetOrderedDataConnections(dataObject);
					// Walking from last to first keeps the dragged connections' relative order.
					// Dropping [X,Y] on T inserts Y after T, then X after T, giving T,X,Y; on
					// empty space Y goes to the front first, then X, giving X,Y.
					for (int i = dataConnections.Length - 1; i >= 0; i--)
					{
						ChangeConnectionIndex(targetConnection, dataConnections[i]);
						RaiseNodeMoved(parentNode, node, dataConnections[i]);
					}
					effect = DragDropEffects.Move;
				}
				else
				{
					IDataConnection dataConnection = (IDataConnection)dataObject.GetData("CF_META_DATA_CONNECTION");
					ChangeConnectionIndex(targetConnection, dataConnection);
					RaiseNodeMoved(parentNode, node, dataConnection);
					effect = DragDropEffects.Move;
				}
			}
			return 0;
		}

		#endregion

        #region IPropertyProvider Members

        /// <summary>
        /// Supports exactly the four names that GetProperty answers with true.
        /// </summary>
        public bool IsPropertySupported(string propertyName)
        {
            return propertyName == "AllowRename" || propertyName ==  "AllowDelete" || propertyName == "AllowRefresh" || propertyName == "AllowProperties";
        }

        /// <summary>
        /// Unknown names return null.
        /// </summary>
        public object GetProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "AllowRename":
                case "AllowDelete":
                case "AllowRefresh":
                case "AllowProperties":
                    return true;
            }
            return null;
        }

        public void SetProperty(string propertyName, object value)
        {
        }
        #endregion
    }
}
