using System;
using System.Collections;
using System.Threading;
using System.Data;
using System.Text;

namespace Devart.Data.PostgreSql
{
	#region OnChange related types

	#region PgSqlTableChangeEventArgs

	/// <summary>
	/// Provides data for the <see cref="OnChangeEventHandler"/> event.
	/// </summary>
	public class PgSqlTableChangeEventArgs : EventArgs
	{
		private string _tableName;
		private PgSqlCommand _command;
		private string _info;

		internal PgSqlTableChangeEventArgs(string tableName, PgSqlCommand command, string info)
		{
			this._tableName = tableName;
			this._command = command;
			this._info = info;
		}

		/// <summary>
		/// Gets the name of the changed table.
		/// </summary>
		/// <value>A <see cref="string"/> that contains the name of the changed table.</value>
		public string TableName
		{
			get { return _tableName; }
		}

		/// <summary>
		/// Gets a payload string represents for database NOTIFY statement. 
		/// </summary>
		/// <value>A <see cref="string"/> that contains an informational message that represents the changes that caused the event to occur. <para/> This value can be useful when SqlDependency is registered to an existing query and event occurs immediately after execute the query.</value>
		public string Info
		{
			get { return _info; }
		}

		/// <summary>
		/// Gets a value that represents the
		/// <see cref="PgSqlCommand" /> object that was the cause of the event.
		/// </summary>
		/// <value>A <see cref="PgSqlCommand"/> object that represents the <see cref="PgSqlCommand"/> that was the cause of the event.</value>
		public PgSqlCommand Command
		{
			get { return _command; }
		}
	}

	#endregion

	#region PgSqlDependencyErrorEventArgs

	/// <summary>
	/// Provides information on the error that occurred while receiving notification.
	/// </summary>
	public class PgSqlDependencyErrorEventArgs : EventArgs
	{
		private readonly Exception _e;
		private bool _isTerminated = false;

		internal PgSqlDependencyErrorEventArgs(Exception e)
		{
			_e = e;			
			_isTerminated = false;
		}

		/// <summary>
		/// Gets the exception encountered by <see cref="PgSqlDependency" />.
		/// </summary>
		/// <value> <see cref="Exception" />.</value>    
		public Exception Exception
		{
			get { return _e; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether receiving notifications should be terminated.
		/// </summary>
		public bool Terminated
		{
			get { return _isTerminated; }
			set { _isTerminated = value; }
		}
	}

	#endregion

	#region OnChangeEventHandler

	/// <summary>
	/// Represents the method that will handle the <see cref="PgSqlDependency.OnChange" /> event of a <see cref="PgSqlDependency" />.
	/// </summary>

	#endregion

	#region PgSqlDependencyErrorEventHandler

	/// <summary>
	/// Represents the method that will handle the <see cref="PgSqlDependency.Error" /> event of a <see cref="PgSqlDependency" />.
	/// </summary>

	#endregion

	#endregion

	/// <summary>
	/// Represents a dependency as a <see cref="PgSqlCommand"/> with a notification request.
	/// </summary>
	/// <example>
	/// <code lang="CS" source="DataAccess.cs" region="PgSqlDependency.CS"></code>
	/// <code lang="VB" source="DataAccess.vb" region="PgSqlDependency.VB"></code>
	/// </example>
	public class PgSqlDependency : IDisposable
	{
		bool hasChanges;
		IList commandsList;
		PgSqlAlerter alerter;
		PgSqlConnection conn;

		int checkTimeout = 30000;
		Hashtable tableSchemas;
		Hashtable tableCommands;
		object onChangeLock;
		OnChangeEventHandler onChange;
		PgSqlDependencyErrorEventHandler onError;

		#region Ctor

		/// <summary>
		/// Initializes a new instance of the <b>PgSqlDependency</b> class.
		/// </summary>
		/// <seealso cref="AddCommandDependency"/>
		public PgSqlDependency()
		{
			onChangeLock = new Object();
			commandsList = new ArrayList();
			tableSchemas = new Hashtable();
			tableCommands = new Hashtable();
		}

		/// <summary>
		/// Initializes a new instance of the <b>PgSqlDependency</b> class and associates it with a <see cref="PgSqlCommand"/>.
		/// </summary>
		/// <param name="command">The <see cref="PgSqlCommand"/> to monitor for notifications. </param>
		/// <param name="checkTimeout"> obsolete</param>
		/// <seealso cref="AddCommandDependency"/>
		[Obsolete("The argument checkTimeout is not used any more.")]
		public PgSqlDependency(PgSqlCommand command, int checkTimeout)
			: this()
		{
			if (command == null)
			{
				throw new ArgumentNullException("command");
			}

			this.commandsList.Add(command);

			if (checkTimeout <= 0)
			{
				throw new ArgumentException("The checkTimeout parameter should be greater than zero.");
			}

			this.checkTimeout = checkTimeout;
		}
		#endregion

		#region Public

		/// <summary>
		/// Specify an additional command to monitor for notification request.
		/// </summary>
		/// <param name="command">The <see cref="PgSqlCommand"/> to monitor for notifications.</param>
		public void AddCommandDependency(PgSqlCommand command)
		{
			if (command == null)
			{
				throw new ArgumentNullException("command");
			}

			this.commandsList.Add(command);
		}

		/// <summary>
		/// Registers the <see cref="PgSqlDependency"/> object to receive change notifications for notification.
		/// </summary>
		/// <param name="connectionString">A string value that contains the connection string.</param>
		public void Start(string connectionString)
		{
			if (connectionString == null)
			{
				throw new ArgumentNullException("connectionString");
			}
			using (PgSqlConnection conn = new PgSqlConnection(connectionString))
			{
				conn.Open();

				this.Start(conn);
			}
		}

		/// <summary>
		/// Registers the <see cref="PgSqlDependency" /> object to receive change notifications for notification.
		/// </summary>
		/// <param name="connection">The <see cref="PgSqlConnection" /> that is the base for the dependency.</param>
		public void Start(PgSqlConnection connection)
		{
			if (connection == null)
			{
				throw new ArgumentNullException("connection");
			}
			if (this.commandsList.Count == 0)
			{
				throw new InvalidOperationException("Commands not specified.");
			}

			// The dependency listens on its own clone of the connection, so the caller's
			// connection stays free for other work. The password is copied separately, then the
			// clone is opened.
			this.conn = (PgSqlConnection)connection.Clone();
			this.conn.Password = connection.Password;
			this.conn.Open();

			// The commands are checked only after the clone is opened, so a command without an
			// open connection throws while the clone stays open.
			foreach (PgSqlCommand command in this.commandsList)
			{
				if (command.Connection == null)
				{
					throw new ArgumentNullException("One of the used command objects has no connection");
				}

				if (command.Connection.State != ConnectionState.Open)
				{
					throw new InvalidOperationException("All connections must be opened.");
				}
			}

			// A second Start on the same instance leaves the previous alerter running and
			// subscribes a new one.
			this.StartAlerter();
		}

		/// <summary>
		/// Unregisters the <see cref="PgSqlDependency"/> instance from receiving notifications.
		/// </summary>
		public void Stop()
		{
			this.StopAlerter();
		}

		/// <summary>
		/// Unregisters the <see cref="PgSqlDependency"/> instance from receiving notifications, releasing all resources.
		/// </summary>
		public void Dispose()
		{
			this.Stop();
		}
		#endregion

		#region Private
		/// <summary>
		/// The schemas are read only once, on the first start. Later starts reuse them, and a
		/// command added after that point is never inspected.
		/// </summary>
		private void StartAlerter()
		{
			if (this.conn.State != ConnectionState.Open)
				return;

			if (this.tableSchemas.Count == 0)
			{
				foreach (PgSqlCommand command in this.commandsList)
				{
					if (command == null || command.Connection == null || command.Connection.State != ConnectionState.Open) continue;

					// SchemaOnly gets column metadata without reading rows. A command whose
					// connection is not open is silently skipped here.
					using (PgSqlDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
					{
						if (reader.FieldCount == 0) continue;
						do
						{
							// Each result set's schema table is a new key, so a command with three
							// result sets adds three entries, all mapping back to that command.
							this.tableSchemas.Add(reader.GetSchemaTable(), command); 
						} while (reader.NextResult());
					}
				}
			}

			StringBuilder alertNames = new StringBuilder();
			foreach (DataTable table in this.tableSchemas.Keys)
			{
				foreach (DataRow row in table.Rows)
				{
					string base_schema_name;
					string base_table_name;
					base_schema_name = row[Devart.Common.SchemaTableColumn.BaseSchemaName].ToString();
					base_table_name = row[Devart.Common.SchemaTableColumn.BaseTableName].ToString();

					// Columns with no base table, such as computed expressions, give empty names
					// and are not watched.
					if (base_schema_name.Length == 0 || base_table_name.Length == 0) continue;
					string table_name = base_schema_name + "." + base_table_name;

					// The first command that reads a table owns its notifications. If two queries
					// read public.orders, the second never gets events for it.
					if (!this.tableCommands.ContainsKey(table_name))
					{
						this.tableCommands.Add(table_name, (PgSqlCommand)this.tableSchemas[table]);
						// Each table becomes an alert name such as "table_changed_public.orders".
						// Names are joined with commas, and the trailing comma is trimmed below.
						// If no table was found, the alerter gets an empty name list.
						alertNames.Append("table_changed_" + table_name + ",");
					}
				}
			}
			this.alerter = new PgSqlAlerter(conn, alertNames.ToString().TrimEnd(','));
			this.alerter.Alert += new PgSqlAlerterAlertEventHandler(OnAlert);
			this.alerter.Error += new PgSqlAlerterErrorEventHandler(OnError);
			this.alerter.Start();
		}

		/// <summary>
		/// Handlers run synchronously, so Terminated is copied back after every handler has run.
		/// Setting Terminated inside a handler therefore stops the alerter.
		/// </summary>
		void OnError(object sender, PgSqlAlerterErrorEventArgs args)
		{
			if (onError != null)
			{
				PgSqlDependencyErrorEventArgs a = new PgSqlDependencyErrorEventArgs(args.Exception);
				this.onError(this, a);
				args.Terminated = a.Terminated;
			}
		}

		/// <summary>
		/// Alerts whose names do not contain the prefix, or whose table is not registered, are
		/// ignored.
		/// </summary>
		void OnAlert(object sender, PgSqlAlerterAlertEventArgs args)
		{
			const string prefixTableName = "table_changed_";
			string prefixedTableName = args.AlertName;
			if (prefixedTableName != null && prefixedTableName.IndexOf(prefixTableName) != -1)
			{
				// Everything after the first occurrence of the prefix is taken as the table name.
				// For "table_changed_public.orders" this gives "public.orders".
				string tableName = prefixedTableName.Substring(prefixedTableName.IndexOf(prefixTableName) + prefixTableName.Length, prefixedTableName.Length - prefixedTableName.IndexOf(prefixTableName) - prefixTableName.Length);

				if (this.tableCommands.ContainsKey(tableName))
				{
					// hasChanges is set but never reset in the code shown, so once true it stays
					// true for the life of the instance.
					this.hasChanges = true;
					if (this.onChange != null)
					{
						// The handler runs on a thread-pool thread, not the alerter's. It receives
						// the owning command and the NOTIFY payload.
						PgSqlTableChangeEventArgs e = new PgSqlTableChangeEventArgs(tableName, (PgSqlCommand)this.tableCommands[tableName], args.Payload);
						foreach (OnChangeEventHandler handler in this.onChange.GetInvocationList())
						{
							handler.BeginInvoke(this, e, null, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// The alerter is stopped and the cloned connection opened in Start is closed.
		/// </summary>
		private void StopAlerter()
		{
			if (this.alerter != null)
			{
				this.alerter.Stop();
				this.alerter = null;
			}
			if (this.conn != null)
			{
				this.conn.Close();
				this.conn = null;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets a value that indicates whether there are any changes for this <see cref="PgSqlDependency"/> object. 
		/// </summary>
		/// <returns><b>True</b> if the result set has changed or if an event has been generated since the last invocation, otherwise, <b>False</b>.</returns>
		public bool HasChanges
		{
			get { return this.hasChanges; }
		}

		/// <summary>
		/// Gets or sets how many milliseconds the <see cref="PgSqlDependency" /> waits before checking for notifications.
		/// </summary>
		/// <example>The example fragment shows how to set the two properties used to control polling for notifications.
		/// <code lang="CS">
		/// private void Start(PgSqlConnection conn)
		///			{
		///				....
		///				PgSqlDependency dependency = new PgSqlDependency(command, 10);
		///				dependency.CheckTimeout = 15000;
		///			}
		/// </code>
		/// <code lang="VB">
		/// Private Sub Start(conn as PgSqlConnection)
		///     ....
		///     Dim dependency As New PgSqlDependency(command, 10)
		///     dependency.CheckTimeout = 15000
		/// End Sub 'Start
		/// </code>
		/// </example>
		/// <returns>Time in milliseconds. The default is 30000.</returns>
		/// <exception cref="ArgumentException">If the property value is less than zero.</exception>
		[Obsolete("Not used any more")]
		public int CheckTimeout
		{
			get { return this.checkTimeout; }
			set
			{
				if (value <= 0)
				{
					throw new ArgumentException("The CheckTimeout property should be greater than zero.");
				}

				this.checkTimeout = value;
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// Occurs when the associated result set has changed.
		/// </summary>
		public event OnChangeEventHandler OnChange
		{
			// The add and remove accessors follow a lock-free compare-and-swap pattern. The loop
			// retries until no other thread has replaced the delegate between the read and the
			// swap.
			add
			{
				OnChangeEventHandler onChangeHandler = this.onChange;
				OnChangeEventHandler comparand;
				do
				{
					comparand = onChangeHandler;
					OnChangeEventHandler value2 = (OnChangeEventHandler)Delegate.Combine(comparand, value);
					onChangeHandler = Interlocked.CompareExchange(ref this.onChange, value2, comparand);
				} while ((object)onChangeHandler != (object)comparand);
			}
			remove
			{
				OnChangeEventHandler onChangeHandler = this.onChange;
				OnChangeEventHandler comparand;
				do
				{
					comparand = onChangeHandler;
					OnChangeEventHandler value2 = (OnChangeEventHandler)Delegate.Remove(comparand, value);
					onChangeHandler = Interlocked.CompareExchange(ref this.onChange, value2, comparand);
				} while ((object)onChangeHandler != (object)comparand);
			}
		}

		/// <summary>
		/// Occurs when an error encountered.
		/// </summary>
		[DescriptionKey("PgSqlDependency_Error")]
		public event PgSqlDependencyErrorEventHandler Error
		{
			add
			{
				PgSqlDependencyErrorEventHandler onErrorHandler = this.onError;
				PgSqlDependencyErrorEventHandler comparand;
				do
				{
					comparand = onErrorHandler;
					PgSqlDependencyErrorEventHandler value2 = (PgSqlDependencyErrorEventHandler)Delegate.Combine(comparand, value);
					onErrorHandler = Interlocked.CompareExchange(ref this.onError, value2, comparand);
				} while ((object)onErrorHandler != (object)comparand);
			}
			remove
			{
				PgSqlDependencyErrorEventHandler onErrorHandler = this.onError;
				PgSqlDependencyErrorEventHandler comparand;
				do
				{
					comparand = onErrorHandler;
					PgSqlDependencyErrorEventHandler value2 = (PgSqlDependencyErrorEventHandler)Delegate.Remove(comparand, value);
					onErrorHandler = Interlocked.CompareExchange(ref this.onError, value2, comparand);
				} while ((object)onErrorHandler != (object)comparand);
			}
		}
		#endregion
	}
}
