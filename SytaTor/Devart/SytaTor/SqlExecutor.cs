/*
 * Runs SQL text from an editor, or a selected fragment of it, statement by statement as an
 * asynchronous UI operation, and can also run a stored procedure directly. OnStart prepares the
 * run on the UI thread by clearing old errors and asking for parameter values. DoWork then splits
 * the text with the script object, executes each statement on a locked connection and collects
 * result sets into one DataSet. OnDone and OnCompleted hand the results to handlers that update
 * output, status and the parameter dialog. The command, script, parameter lists, statement info
 * and flags are shared by these phases, so ConnectionSupport and Sql must be set before a run. A
 * nested instance can run a file inside a parent run, on the parent's connection.
 */
namespace Devart.SytaTor
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;

	using JallaRel.Common;
	using JallaRel.Data;
	using Devart.Common;
	using Devart.Shell.Common.Utils;
	using Devart.Shell.Utils;
	using Devart.Shell;
	using Devart.SytaTor.DbObjects;
	using Devart.SytaTor.Utils;
	using OperationAbortedException = Devart.Shell.OperationAbortedException;
	
	public class SqlExecutor : AsyncUIOperation, ISqlExecutor, IDisposable
	{
		private const string UnknownPropertyMessage = "Unknown property name \"{0}\".";
		private IDataConnectionSupport connectionSupport;
		private System.Data.IDbConnection externalConnection;
		/// <summary>
		/// Executes each statement. It is replaced only when a new connection support yields a
		/// different command type, so its settings survive a reconnection.
		/// </summary>
		protected IDbCommandExtension command;
		protected IDbScript script;
		/// <summary>
		/// Holds the parameters parsed from Sql. The Parameters property exposes them and a full
		/// (non-fragment) run executes with them.
		/// </summary>
		protected IDbCommandExtension paramCommand;
		/// <summary>
		/// Cloned from command on the first fragment run and reused afterwards, so fragment
		/// parameters stay apart from those of the whole text.
		/// </summary>
		private IDbCommandExtension fragmentCommand;
		private bool navigateToError = true;
		private bool verbose = true;
		private bool showErrorMessages = true;
		private bool putSqlToOutput = true;
		private SqlSourceType sqlSourceType = SqlSourceType.SqlEditor;
		private bool activateOutputEnabled = true;
		private IErrorProvider errorProvider;
		private Rectangle fragmentRange;
		private string fragmentText;
		private bool isFragmentaryExecute;
		private string moniker;
		private int pageLength;
		private int pageOffset;
		private string sql;
		protected bool textMode;
		/// <summary>
		/// Per-run copy of IgnoreAllErrors taken in InternalOnStart. It is set by the user's
		/// "ignore all" answer and copied back from a nested executor.
		/// </summary>
		private bool ignoreAllErrorsInternal;
		private bool ignoreAllErrors;
		protected StatementInfo statementInfo = new StatementInfo();
		protected DataSet dataSet;
		private bool stopOnError;
		protected bool activateOutput;
		/// <summary>
		/// Set at the start of each run and cleared once a message activates another pane; after
		/// that, General messages no longer bring the General pane forward.
		/// </summary>
		protected bool activateGeneralPane;
		/// <summary>
		/// First error shown in the current run. ShowErrorList navigates to it, and OnCompleted
		/// offers output parameters only while it is null.
		/// </summary>
		protected IError firstError;
		private bool redirectToDataWindow;
		/// <summary>
		/// Statements counted across a nested chain: a nested executor starts from its parent's
		/// count and adds its own. OnDone resets it to zero.
		/// </summary>
		private int totalStatementCount;
		private int executedCount;
		private Func<Exception, bool> errorMessageHandler;
		private Func<Exception, bool> exceptionHandler;
		/// <summary>
		/// Cleared before each statement. When set, DoWork skips that statement's results, and
		/// OnCompleted withholds the parameter dialog if the message category is Error.
		/// </summary>
		protected bool hasInfoMessage;
		protected ErrorCategory infoMessageType;
		/// <summary>
		/// Names of parameters created by parsing the command text, as opposed to ones added by
		/// hand; ReparseParameters removes only these.
		/// </summary>
		protected ArrayList autoParameters = new ArrayList();
		/// <summary>
		/// Set by every Sql assignment and cleared by UpdateParameters, so the parameter list is
		/// rebuilt lazily on the next read.
		/// </summary>
		protected bool updateParameters;
		/// <summary>
		/// A nested executor never unlocks the connection and raises ShowData directly, because it
		/// works inside a parent run.
		/// </summary>
		protected bool nested;
		protected SqlExecutor nestedExecutor;
		protected StatementExecuteEventHandler nestedExecutorStatementExecuting;
		protected EventHandler<AsyncOperationEventArgs> nestedExecutorCanceled;
		protected EventHandler<AsyncOperationEventArgs> nestedExecutorDone;
		protected EventHandler<ShowDataEventArgs> nestedExecutorShowData;
		protected IDataParameterCollection executeParameters;
		private List<IDataParameter> procedureParameters;
		/// <summary>
		/// True once a connection has been locked for this run, either for the parameter dialog or
		/// for the first statement; the finally block of DoWork resets it.
		/// </summary>
		private bool connectionAcquired;
		/// <summary>
		/// Set by Dispose; afterwards the UI event handlers return without doing anything.
		/// </summary>
		private bool disposed;
		private EventHandler<ShowDataEventArgs> showData;
		private StatementExecuteEventHandler statementExecuting;

		public SqlExecutor()
			: this(false)
		{
		}

		/// <summary>
		/// The handlers are bound once here to delegates, so the worker thread can marshal them
		/// through Target. Only a top-level executor handles its own ShowData; a nested one passes
		/// its tables to the parent through the subscription made in ExecuteFile.
		/// </summary>
		protected SqlExecutor(bool nested)
		{
			this.errorMessageHandler = new Func<Exception, bool>(this.OnErrorMessage);
			this.exceptionHandler = new Func<Exception, bool>(this.HandleErrorException);
			this.Done += this.OnExecutorDone;
			this.Completed += this.OnExecutorCompleted;
			this.nested = nested;
			if (!nested)
			{
				showData += this.OnExecutorShowData;
			}
		}

		/// <summary>
		/// Setting ConnectionSupport to null goes through its setter, which detaches the info
		/// handler and clears the connections of command and script. The disposed flag then
		/// silences the Done, Completed, ShowData and error handlers.
		/// </summary>
		public virtual void Dispose()
		{
			if (this.command != null)
			{
				this.command.Dispose();
			}
			ConnectionSupport = null;
			disposed = true;
		}

		/// <summary>
		/// Only the configured switch; the per-statement decision lives in the separate
		/// activateOutput field, which DoWork derives from this value.
		/// </summary>
		public bool ActivateOutput
		{
			get
			{
				return this.activateOutputEnabled;
			}
			set 
			{
				this.activateOutputEnabled = value;
			}
		}

		public virtual IDataConnectionSupport ConnectionSupport
		{
			get 
			{
				lock (this)
				{
					return this.connectionSupport;
				}
			}
			set 
			{
				lock (this)
				{
					if (this.connectionSupport != value)
					{
						this.CheckHandlersCreated();
						if (value == null)
						{
							this.RemoveInfoHandler();
							if (this.command != null)
							{
								this.command.Connection = null;
							}
							if (this.script != null)
							{
								this.script.Connection = null;
							}
						}
						else
						{
							// This command is created only to learn the provider's command type.
							// An existing command of the same type is kept so its parameters and
							// settings survive; it just takes the new connection and timeout.
							IDbCommandExtension temp = value.CreateCommand(string.Empty);
							if ((this.command == null) || (this.command.GetType() != temp.GetType()))
							{
								this.command = temp;
								this.command.ParameterCheck = false;
							}
							else
							{
								this.command.Connection = temp.Connection;
								this.command.CommandTimeout = temp.CommandTimeout;
							}
							IDbScript temp2 = value.CreateScript(string.Empty);
							if ((this.script == null) || (this.script.GetType() != temp2.GetType()))
							{
								this.script = temp2;
							}
							else
							{
								this.script.Connection = temp2.Connection;
							}
						}
						this.connectionSupport = value;
						if (this.connectionSupport != null)
						{
							this.AddInfoHandler();
						}
					}
				}
			}
		}

		public IDbConnection ExternalConnection
			{
				get 
				{
					return externalConnection;
				}
				set 
				{
					this.externalConnection = value;
				}
			}

		/// <summary>
		/// The statement the worker is running now; OnDone sets it back to null.
		/// </summary>
		public ISqlStatement CurrentStatement
		{
			get
			{
				if (statementInfo == null)
				{
					return null;
				}
				return statementInfo.SqlStatement;
			}
		}

		/// <summary>
		/// Reparses lazily: after Sql changes, the first read rebuilds the list through
		/// UpdateParameters, which keeps the parameter objects of names that still occur.
		/// </summary>
		public virtual IDataParameterCollection Parameters
		{
			get
			{
				if (updateParameters)
				{
					UpdateParameters();
				}
				return paramCommand.Parameters;
			}
		}
		
		public IErrorProvider ErrorProvider
		{
			get 
			{
				lock (this)
				{
					return this.errorProvider;
				}
			}
			set 
			{
				lock (this)
				{
					this.errorProvider = value;
				}
			}
		}

		public int ExecutedCount
		{
			get
			{
				return executedCount;
			}
		}

		public Rectangle FragmentRange
		{
			get 
			{
				return this.fragmentRange;
			}
			set 
			{
				this.fragmentRange = value;
			}
		}

		public bool Verbose
		{
			get 
			{
				return this.verbose;
			}
			set 
			{
				this.verbose = value;
			}
		}

		public string FragmentText
		{
			get 
			{
				return this.fragmentText;
			}
			set 
			{
				this.fragmentText = value;
			}
		}

		public bool IgnoreAllErrors
		{
			get
			{
				return ignoreAllErrors;
			}
			set
			{
				ignoreAllErrors = value;
			}
		}

		public bool IsFragmentaryExecute
		{
			get 
			{
				return this.isFragmentaryExecute;
			}
			set 
			{
				// Switching mode discards the old fragment's range and text, so a fragment run
				// needs both set again after the switch.
				if (this.isFragmentaryExecute != value)
				{
					this.isFragmentaryExecute = value;
					this.fragmentRange = Rectangle.Empty;
					this.fragmentText = "";
				}
			}
		}

		/// <summary>
		/// The database the statements run in (the document's); the connection's current one when empty.
		/// </summary>
		public string DatabaseName { get; set; }

		public string Moniker
		{
			get 
			{
				return this.moniker;
			}
			set 
			{
				this.moniker = value;
			}
		}

		public bool NavigateToError
		{
			get 
			{
				lock (this)
				{
					return this.navigateToError;
				}
			}
			set 
			{
				lock (this)
				{
					this.navigateToError = value;
				}
			}
		}

		public int PageLength
		{
			get 
			{
				return this.pageLength;
			}
			set 
			{
				this.pageLength = value;
			}
		}

		public int PageOffset
		{
			get 
			{
				return this.pageOffset;
			}
			set 
			{
				this.pageOffset = value;
			}
		}

		public bool PutSqlToOutput
		{
			get
			{
				lock (this)
				{
					return this.putSqlToOutput;
				}
			}
			set
			{
				lock (this)
				{
					this.putSqlToOutput = value;
				}
			}
		}
	
		public bool ShowErrorMessages
		{
			get 
			{
				return this.showErrorMessages;
			}
			set 
			{
				this.showErrorMessages = value;
			}
		}
	
		public string Sql
		{
			get 
			{
				lock (this)
				{
					return this.sql;
				}
			}
			set 
			{
				lock (this)
				{
					// Changing the text during a run throws. Every assignment, even of the same
					// text, marks the parameters for reparsing.
					if (IsDone == false)
					{
						throw new AlreadyRunningException();
					}
					if (sql != value)
					{	
						this.sql = value;
					}
					this.updateParameters = true;
				}
			}
		}

		public SqlSourceType SqlSourceType
		{
			get
			{
				return this.sqlSourceType;
			}
			set
			{
				this.sqlSourceType = value;
			}
		}

		public bool TextMode
		{
			get 
			{
				lock (this)
				{
					return this.textMode;
				}
			}
			set 
			{
				lock (this)
				{
					this.textMode = value;
				}
			}
		}

		protected StatementInfo StatementInfo
		{
			get
			{
				return statementInfo;
			}
		}

		protected virtual bool InternalIgnoreAllErrors
		{
			get
			{
				return ignoreAllErrorsInternal;
			}
		}

		protected int TotalStatementCount
		{
			get
			{
				return this.totalStatementCount;
			}
			set
			{
				this.totalStatementCount = value;
			}
		}

		protected virtual Guid EditorFactoryId
		{
			get
			{
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Runs a stored procedure on the calling thread while the wait indicator shows. It asks
		/// for input values, shows any result set in the default data view and output parameters in
		/// a dialog, and writes the outcome to the General pane.
		/// </summary>
		public void ExecuteProcedure(IDbProcedure dbProcedure)
		{
			string sp_command = dbProcedure.GetCommandText(CommandType.StoredProcedure);
			IDbCommandExtension localcmd = null;
			string str;
			string resultStr = "";
			IDataReader spReader = null;
			ServiceManager.Wait.Start();
			try
			{
				connectionSupport.Open();
				
				localcmd = connectionSupport.CreateCommand("");
				localcmd.ParameterCheck = false;
				localcmd.CommandType = CommandType.StoredProcedure;
				localcmd.CommandText = sp_command;
				localcmd.FetchAll = true;
				localcmd.Connection = GetConnection();
				if (localcmd.Connection == null)
				{
					throw new OperationAbortedException();
				}
				localcmd.CreateParameters();
				if (localcmd.Parameters != null && localcmd.Parameters.Count != 0)
				{
					// The first call only creates the cache. Later calls copy the values cached
					// from the previous run into parameters of the same name, so the dialog opens
					// with what the user entered before.
					if (procedureParameters == null)
					{
						procedureParameters = new List<IDataParameter>();
					}
					else
					{
						TuneParameters(localcmd.Parameters, procedureParameters);
					}
					// One dialog listing all parameters opens, at the first Input or InputOutput
					// parameter. Cancel returns, and the finally block still unlocks the
					// connection and stops the wait indicator.
					foreach (IDbDataParameter param in localcmd.Parameters)
					{
						if (param.Direction == ParameterDirection.Input || param.Direction == ParameterDirection.InputOutput)
						{
							ParametersControl cntrl = (ParametersControl)connectionSupport.Factory.CreateObject("ParametersEditor");
							cntrl.StoredProcedure = true;
							ParametersForm frm = new ParametersForm(localcmd.Parameters, cntrl);						
							{
								if (frm.ShowDialog(ServiceManager.MainWindow) != DialogResult.Cancel)
									break;
								else
									return;		
							}
						}
					}
					// Clones are cached so the next call can preload them without keeping this
					// command's parameter objects.
					procedureParameters.Clear();
					foreach (IDataParameter param in localcmd.Parameters)
						procedureParameters.Add((IDataParameter)((ICloneable)param).Clone());
				}
				

				double duration;
				bool showMessageBox = true;

				// Duration is rounded to milliseconds; a value under 0.001 is reported with the
				// unknown-time text instead of a number.
				long startTime = MiscUtils.StartTiming();
				spReader = ExecuteReader(localcmd, true);
				duration = Math.Round(MiscUtils.FinishTiming(startTime), 3);

				// A reader with columns means a result set. Either the provider's multiple-cursor
				// handling fills the DataSet, or one read-only table is filled from the reader;
				// the data view is then shown instead of a message box.
				if (spReader.FieldCount > 0)
				{
					ServiceManager.StatusBar.SetText(string.Empty);

					DataSet procedureDataSet = connectionSupport.CreateDataSet();
					
					if (!OpenMultipleCursors(procedureDataSet, (System.Data.Common.DbParameterCollection)localcmd.Parameters, spReader))
					{
						JallaRel.Data.IDbDataTable dataTable = connectionSupport.CreateDataTable();
						dataTable.SelectCommand = localcmd;
						dataTable.TableName = GlossaryRes.Table;
						dataTable.Open(spReader);
						dataTable.Fill();
						dataTable.ExtendedProperties["ReadOnly"] = true;
						procedureDataSet.Tables.Add((DataTable)dataTable);
					}

					IDataViewService dataViewService = ServiceManager.GetService<IDataViewService>();
					IDataView dv = dataViewService.DefaultDataView;
					dv.ConnectionSupport = connectionSupport;
					
					localcmd.CommandText = "";
					dv.ViewData(procedureDataSet);
					dataViewService.Window.Activate();
					showMessageBox = false;
				}
				else
				{
					ServiceManager.Output.Window.Activate();
					spReader.Close();
				}
				// Only the first parameter that NeedShowParameter accepts opens the after-execute
				// dialog, which lists all parameters. Showing it also suppresses the message box.
				foreach (IDataParameter param in localcmd.Parameters)
				{
					if (NeedShowParameter((System.Data.Common.DbParameter)param))
					{
						ParametersControl cntrl = (ParametersControl)connectionSupport.Factory.CreateObject("ParametersEditor");
						cntrl.AfterExecute = true;
						ParametersForm frm = new ParametersForm(localcmd.Parameters, cntrl);						
						{
							frm.ShowDialog(ServiceManager.MainWindow);
							showMessageBox = false;
							break;
						}
					}
				}
				if (duration < 0.001)
				{
					if (dbProcedure.IsFunction)
					{
						resultStr = string.Format(SR.SqlExecutor_SPExecuteSucceeded, dbProcedure.FullName, SR.StatementInfo_UnknownTime);
					}
					else
					{
						resultStr = string.Format(SR.SqlExecutor_SFExecuteSucceeded, dbProcedure.FullName, SR.StatementInfo_UnknownTime);
					}
				}
				else
				{
					resultStr = string.Format(SR.SqlExecutor_SPExecuteSucceeded, dbProcedure.Name, duration);
				}
				ServiceManager.Output.OutputString("General", resultStr, false);
				if (showMessageBox)
				{
					ServiceManager.Messages.ShowMessage(ServiceManager.MainWindow, resultStr);
				}
			}
			catch (Exception ex)
			{
				// SystemException and MessageException become a failure line in output and are
				// rethrown as a MessageException. An InvalidCastException is reported with the
				// invalid parameter or value text instead of its own message.
				if (ex is SystemException || ex is MessageException)
				{
					resultStr = string.Format(SR.SqlExecutor_SPExecuteFailed, dbProcedure.Name);
					str = ex is InvalidCastException ? SR.InvalidParameterOrValue : ex.Message;
					ServiceManager.Output.OutputString("General", resultStr + ' ' + str, false);
					ServiceManager.Output.Window.Activate();
					throw new MessageException(resultStr + Environment.NewLine + Environment.NewLine + str, ex);
				}
			}
			finally
			{
				if (localcmd != null)
				{
					// GetConnection locks a connection only when no external connection is set, so
					// only then is it unlocked here.
					if (localcmd.Connection != null && externalConnection == null)
					{
						connectionSupport.UnlockIDbConnection(localcmd.Connection);
					}
				}
				if (spReader != null)
				{
					spReader.Close();
				}
				ServiceManager.Wait.Stop();
			}
		}

		public virtual void SaveSourceObject(string newDdl, DbObject dbObject)
		{
			// Saves the object's source by running its DDL through the normal execution path,
			// using this executor's Sql and Invoke.
			Sql = newDdl;
			Invoke();
		}

		protected virtual bool CanReleaseConnection
		{
			get
			{
				return false;
			}
		}

		public virtual void CreateCustomEditors(DataTable dataTable)
		{
		}
		
		public IDbDataParameter CreateParameter()
		{
			// Uses the command created when ConnectionSupport was set, so a connection support
			// must be assigned first.
			return command.CreateParameter();
		}

		public virtual void RemoveInternalErrors()
		{
		}

		public virtual object GetValue(string expression)
		{
			// Looks up the parameter by name in Parameters, which may reparse first. An unknown
			// name raises MessageException with the no-object text.
			int index = Parameters.IndexOf(expression);
			if (index < 0)
			{
				throw new MessageException(SR.NoObjectError);
			}
			return ((System.Data.Common.DbParameter)Parameters[index]).Value;
		}

		public virtual void SetValue(string valName, object value)
		{
			int index = Parameters.IndexOf(valName);
			if (index < 0)
			{
				throw new MessageException(SR.NoObjectError);
			}
			System.Data.Common.DbParameter p = (System.Data.Common.DbParameter)Parameters[index];
			// CheckValue lets a provider reject a value; the base accepts every value, and a
			// rejection raises a MessageException.
			if (CheckValue(p, value))
			{
				p.Value = value;
			}
			else
			{
				throw new MessageException();
			}
		}

		protected virtual void CollectParameters(IDbCommandExtension command, ArrayList previousParams)
		{
			// Rebuilds the command's parameters from its text, then gives each new parameter the
			// type and value of a same-named one in previousParams. With null there is nothing to
			// carry over.
			ReparseParameters(command, false);
			if (previousParams != null)
				foreach (IDataParameter param in command.Parameters)
					foreach (IDataParameter cached in previousParams)
						if (cached.ParameterName == param.ParameterName)
							SetupParameterSettings(param, cached);
		}

		/// <summary>
		/// Gives a parameter parsed again the type and value of the one it replaces.
		/// </summary>
		protected virtual void SetupParameterSettings(IDataParameter parameter, IDataParameter cacheParameter)
		{
			parameter.DbType = cacheParameter.DbType;
			parameter.Value = cacheParameter.Value;
		}

		protected IDbScript Script
		{
			get { return script; }
		}

		/// <summary>
		/// A lexer of the provider's SQL.
		/// </summary>
		protected virtual Lexer GetLexer(string text)
		{
			return new Lexer(text, null, null, LexerBehavior.Default);
		}

		protected void ReparseParameters(IDbCommandExtension command, bool justClear)
		{
			// Walks backwards so RemoveAt does not shift parameters still to be visited. Only
			// parameters created by an earlier parse are removed; those added by hand stay.
			for (int i = command.Parameters.Count - 1; i >= 0; i--)
			{
				if (autoParameters.IndexOf(((IDataParameter)(command.Parameters[i])).ParameterName) > -1)
				{
					command.Parameters.RemoveAt(i);
				}
			}
			autoParameters.Clear();
			if (!justClear)
			{
				// The surviving parameters are snapshotted before CreateParameters, and every name
				// in the collection afterwards is recorded as automatic. Each snapshotted
				// parameter is then put back as a clone, replacing a same-named entry or appended
				// when absent.
				ArrayList ar = new ArrayList(command.Parameters);
				command.CreateParameters();
				foreach (System.Data.Common.DbParameter param in command.Parameters)
				{
					autoParameters.Add(param.ParameterName);
				}
				foreach (System.Data.Common.DbParameter param in ar)
				{
					int idx = command.Parameters.IndexOf(param.ParameterName);
					ICloneable cloneableParam = (ICloneable)param;
					if (idx < 0)
					{
						command.Parameters.Add(cloneableParam.Clone());
					}
					else
					{
						command.Parameters[idx] = cloneableParam.Clone();
					}
				}
			}
		}

		protected void UpdateParameters()
		{
			ArrayList ar = null;
			if (paramCommand.Parameters.Count > 0)
			{
				ar = new ArrayList(paramCommand.Parameters);
			}
			paramCommand.CommandText = sql;
			CollectParameters(paramCommand, ar);
			// For each name the new parse still produces, the old parameter object itself is put
			// back, so the previous list's objects and their values carry on.
			if (ar != null)
			{
				for (int i = 0; i < ar.Count; i++)
				{
					string getParameterName = ((IDataParameter)ar[i]).ParameterName;
					int index = paramCommand.Parameters.IndexOf(getParameterName);
					if (index >= 0)
					{
						if (autoParameters.IndexOf(getParameterName) > -1)
						{
							paramCommand.Parameters[index] = ar[i];
						}
					}
				}
			}
			this.updateParameters = false;
		}

		protected override bool OnStart()
		{
			// InternalOnStart shows dialogs and touches the error list. It runs directly only on
			// the main thread of a top-level executor; otherwise it is invoked synchronously
			// through Target, and its result decides whether the run starts.
			if (inMainThread && !nested)
			{
				return InternalOnStart();
			}
			else
			{
				return (bool)Target.Invoke(new Func<bool>(InternalOnStart), null);
			}
		}

		protected virtual bool InternalOnStart()
		{
			// Returning false stops the run before DoWork. That happens with no connection
			// support, with no connection for the parameter dialog, or when that dialog is
			// cancelled.
			if (this.connectionSupport == null)
			{
				return false;
			}
			if (moniker != null && moniker != "")
			{
				// A full run clears every error of the document; a fragment run clears only the
				// errors inside the fragment and keeps the rest.
				if (!IsFragmentaryExecute)
				{
					ServiceManager.ErrorList.RemoveErrors(moniker);
				}
				else
				{
					// First remove fragment errors
					for (int i = ServiceManager.ErrorList.Count - 1; i >= 0; i--)
					{
						// The list is walked from the end so RemoveError does not shift errors not
						// yet visited.
						IError error = ServiceManager.ErrorList[i];
						int errorLine = error.Line - 1;
						int errorColumn = error.Column - 1;
						Point fragmentStart = new Point(fragmentRange.Left, fragmentRange.Top);
						Point fragmentEnd = new Point(fragmentRange.Left < fragmentRange.Right ? fragmentRange.Right : (fragmentRange.Left + fragmentRange.Width), fragmentRange.Bottom);
						if (error.Moniker == moniker)
						{
							if (errorLine > fragmentStart.Y || (errorLine == fragmentStart.Y && errorColumn >= fragmentStart.X))
							{
								if (errorLine < fragmentEnd.Y || (errorLine == fragmentEnd.Y && errorColumn <= fragmentEnd.X))
								{
									ServiceManager.ErrorList.RemoveError(error);
								}
							}
						}
					}
				}
				if (ServiceManager.Shell.IdeType == IdeType.VSNetIntegrated && inMainThread)
				{
					ServiceManager.ErrorList.Window.HostedControl.Update();
				}
			}
			IDataParameterCollection parameters = null;
			// Fragment text goes through fragmentCommand, which is cloned from command once and
			// reparsed on every fragment run without previous values. So fragment parameters never
			// mix with those of the whole document.
			if (IsFragmentaryExecute)
			{
				this.command.CommandText = this.fragmentText;
				if (fragmentCommand == null)
				{
					fragmentCommand = (IDbCommandExtension) ((ICloneable) command).Clone();
				}
				else
				{
					fragmentCommand.CommandText = fragmentText;
				}
				CollectParameters(fragmentCommand, null);
				parameters = fragmentCommand.Parameters;
			}
			else
			{
				this.command.CommandText = Sql;
				parameters = Parameters;
			}
			// A dialog is needed at the first Input parameter without a value, or at any Input
			// parameter in a fragment, because fragment values are never kept. It shows the whole
			// list once. The connection is locked first so the editor can use it, and
			// connectionAcquired tells DoWork to reuse it.
			for (int i = 0; i < parameters.Count; i++)
			{
				System.Data.Common.DbParameter param = (System.Data.Common.DbParameter)parameters[i];
				if (param.Direction == ParameterDirection.Input && (param.Value == null || isFragmentaryExecute))
				{
					ParametersControl cntrl = (ParametersControl)ConnectionSupport.Factory.CreateObject("ParametersEditor");
					command.Connection = GetConnection();
					if (command.Connection == null)
					{
						return false;
					}
					connectionAcquired = true;
					cntrl.Connection = command.Connection;
					ParametersForm frm = new ParametersForm(parameters, cntrl);
					if (frm.ShowDialog(ServiceManager.MainWindow) != DialogResult.OK)
					{
						return false;
					}
					break;
				}
			}
			base.StatusText = SR.SqlDocument_Executing;
			// Per-run settings are read here, on the UI thread, for the worker to use: the
			// ignore-all choice, the data-window redirect option and the stop-on-error option.
			ignoreAllErrorsInternal = ignoreAllErrors;
			redirectToDataWindow = (bool)(ServiceManager.Options.GetValue("DataEditor", "RedirectToDataWindow"));
			stopOnError = (bool)(ServiceManager.Options.GetValue("Document", "StopOnError"));
			this.activateGeneralPane = true;
			return true;
		}

		/// <summary>
		/// Runs on the worker thread after a successful OnStart. Each statement of the script is
		/// executed in turn. Errors go through OnErrorMessage on the UI thread, and its answer
		/// decides whether the loop continues. At the end the collected tables are named and sent
		/// to ShowData.
		/// </summary>
		protected override void DoWork()
		{
			IDataReader reader = null;
			int StatementCount = 0; 
			int resultSetCount = 0;

			
			firstError = null;
			// executeParameters holds the values the user entered. For each statement they are
			// copied into command, and values after execution are copied back.
			executeParameters = isFragmentaryExecute ? fragmentCommand.Parameters : paramCommand.Parameters;
			dataSet = connectionSupport.CreateDataSet();
			statementInfo.ScriptPosition = fragmentRange.Location;
			if (isFragmentaryExecute)
			{
				script.ScriptText = fragmentText;
			}
			else
			{
				script.ScriptText = Sql;
			}
			// Adds to the count rather than setting it, because a nested executor starts from its
			// parent's count. So simpleQuery holds only for a lone statement, and a nested run
			// with any statements never counts as simple.
			totalStatementCount += script.Statements.Count;
			
			IDbDataTable dataTable;
			bool postponeClosing = false;
			bool simpleQuery = totalStatementCount <= 1;
			
			statementInfo.SimpleQuery = simpleQuery;
			// The start line goes to output and to the SQL log only for a top-level script; a lone
			// statement and a nested run skip it.
			if (!simpleQuery && !nested)
			{
				string output;
				output = string.Format(SR.SqlDocument_ExecutionStarted, name);
				OutputMessage("General", output, false, true);
				if (this.PutSqlToOutput)
				{
					QueryHelper.OutputTextToSqlLog(SqlSourceType, output, false, connectionSupport.ServerInformation);
				}
			}
			int statementIndex = 0;
			StatementCount = script.Statements.Count;
			try
			{
			for (; statementIndex < StatementCount; statementIndex++)
			{
				dataTable = null;
				DataTable dataTableSchema;
				bool isReadOnly;
				string outString;
				bool canExit;
				try
				{
				// The connection is locked lazily, at the first statement that NeedConnection says
				// needs one, unless InternalOnStart already locked it. A refused connection
				// acknowledges a cancel and aborts the run.
				if (!connectionAcquired && NeedConnection((ISqlStatement)script.Statements[statementIndex]))
				{
					// Get IDbConnection from provider.
					command.Connection = GetConnection();
					if (command.Connection == null)
					{
						AcknowledgeCancel();
						throw new OperationAbortedException();
					}
					connectionAcquired = true;
				}

				hasInfoMessage = false;
				statementInfo.SqlStatement = (ISqlStatement)script.Statements[statementIndex];
				// Raised before the statement runs so listeners can follow progress; when raised
				// from the worker, it waits for them while polling for cancel.
				OnStatementExecuting(this, statementInfo.SqlStatement);
				
				lock (this)
				{
					statementInfo.SqlStatementIndex = statementIndex;
				}
				// Cancel is checked before each statement, so a stop request takes effect between
				// statements.
				if (CancelRequested)
				{
					throw new OperationAbortedException();
				}
				string statementSql = statementInfo.SqlStatement.Text;
				statementInfo.StatementText = statementSql;
				
				statementInfo.SqlStatementIndex = statementIndex;
				// Extended statements are given to ProcessExtendedStatement instead of the
				// command; a null reader from it makes the loop skip the result handling.
				if (statementInfo.SqlStatement.StatementType != SqlStatementType.Extended)
				{
					command.CommandText = statementSql;
					TuneParameters(executeParameters);
					if (PutSqlToOutput)
					{
						QueryHelper.OutputTextToSqlLog(SqlSourceType, statementSql, true, connectionSupport.ServerInformation);
					}
					// For a lone row-returning or unknown statement, the data table is prepared
					// early with record counting. A counting failure that IsFatalError accepts
					// ends the statement; any other failure just switches counting off.
					if (simpleQuery)
					{
						if (statementInfo.SqlStatement.StatementType == SqlStatementType.RowResult ||
							statementInfo.SqlStatement.StatementType == SqlStatementType.Unknown)
						{
							dataTable = connectionSupport.CreateDataTable();
							dataTable.SelectCommand = command;
							dataTable.QueryRecordCount = true;
							try
							{
								dataTable.Prepare();
							}
							catch (QueryRecordCountException ex)
							{
								if (connectionSupport.IsFatalError(ex.InnerException))
								{
									throw ex.InnerException;
								}
								dataTable.QueryRecordCount = false;
							}
						}
					}
					if (CancelRequested)
					{
						throw new OperationAbortedException();
					}
					reader = ExecuteReader(command, simpleQuery);
				}
				else
				{
					reader = ProcessExtendedStatement();
				}
				// Values the server writes into output parameters are copied back by name into
				// executeParameters, as clones, for the after-execute dialog and for later
				// statements.
				foreach (IDataParameter param in command.Parameters)
				{
					int paramIndex = executeParameters.IndexOf(param.ParameterName);
					if (paramIndex >= 0)
					{
						executeParameters[paramIndex] = (IDataParameter)((ICloneable)param).Clone();
					}
				}
				// Output is brought forward only at the first statement, when a script runs or a
				// lone statement returns no rows. Example: one SELECT gives false, one UPDATE
				// gives true, and a three-statement script gives true at index 0 only.
				activateOutput = activateOutputEnabled && statementIndex == 0 && (StatementCount > 1 || !statementInfo.IsQuery);

				// A connection closed while the statement ran is treated like a cancel.
				if (CancelRequested || connectionSupport.IsOpen == false)
				{
					throw new OperationAbortedException();
				}
				// A statement that raised an info message has already been reported through
				// OutputInfoMessage, so the usual success line is skipped; its reader is closed.
				if (hasInfoMessage)
				{
					if (reader != null)
					{
						reader.Close();
					}
					continue;
				}
				if (reader == null)
				{
					continue;
				}
				if (statementInfo.IsQuery)
				{
					statementInfo.StartTiming();
					resultSetCount++;
					if (textMode == false)
					{
						// Read-only is decided from the schema before the reader is consumed. When
						// the provider handles multiple cursors, it fills the DataSet itself and
						// the single-table path below is skipped.
						dataTableSchema = reader.GetSchemaTable();
						isReadOnly = IsReadOnlySchema(dataTableSchema);
						if (!OpenMultipleCursors(dataSet, (System.Data.Common.DbParameterCollection)command.Parameters, reader))
						{
							if (dataTable == null)
							{
								dataTable = connectionSupport.CreateDataTable();
							}
							// The table gets a clone of command, because command is reused for the
							// next statement.
							dataTable.SelectCommand = (IDbCommandExtension)((ICloneable)command).Clone();
							dataTable.ExtendedProperties["ReadOnly"] = isReadOnly;
							dataTable.ExtendedProperties.Add("Schema", dataTableSchema);
							dataTable.Open(reader);
							
							if (CancelRequested || connectionSupport.IsOpen == false)
							{
								throw new OperationAbortedException();
							}
							if (((System.Data.Common.DbDataReader)reader).HasRows)
							{
								// Rows are left on the open reader only for a single query outside
								// a transaction on the executor's own connection, because that
								// connection stays locked while the grid fetches later. Inside a
								// transaction, in a script, or on a caller's connection (the
								// Execute Script wizard runs its statements one by one on it), all
								// rows are fetched now.
								if (simpleQuery && this.externalConnection == null && (!connectionSupport.InTransaction || CanReleaseConnection))
								{
									// With a page length, constraints are cleared and the table
									// fetches only that page, starting at pageOffset.
									if (pageLength > 0)
									{
										// There's a limit of records fetched
										
										dataTable.Constraints.Clear();
										dataTable.FillPage(pageOffset, pageLength);
										
									}
									else if (!CanReleaseConnection)
									{
										// Limit of records fetched is 0, i.e. no limit
										dataSet.ExtendedProperties["FetchConnection"] = this.command.Connection;
										// postponeClosing keeps the finally block from unlocking
										// the connection. The connection is instead stored in the
										// DataSet's FetchConnection property, so rows can still be
										// read from it.
										postponeClosing = true;
									}
								}
								else
								{
									// Fetch all records at once
									dataTable.Fill();
									
									if (reader != null)
									{
										if (reader.IsClosed == false)
										{
											reader.Close();
										}
									}
								}
							}
							else
							{
								// An empty result needs no further fetch, so its reader is closed
								// at once.
								reader.Close();
								
							}

								
							DataTable dt = (DataTable)dataTable;
							dataSet.Tables.Add(dt);
							
								
							MiscUtils.SetColumnSizes(dt, dataTableSchema);
							
							// -1 marks an unknown count, used when record counting was switched
							// off.
							statementInfo.Records = dataTable.QueryRecordCount ? dataTable.RecordCount : -1;
							// The table's command clone lets go of the connection, and dataTable
							// is reset so the next statement creates its own table.
							dataTable.SelectCommand.Connection = null;
							dataTable = null;
						}
					}
					else
					{
						// In text mode, rows go to the text output pane instead of a table, and
						// the fetched row count becomes the record count.
						statementInfo.Records = ShowTextData(reader);
					}
					statementInfo.FinishTiming(TimingMode.Fetch);
				}
				else if (reader != null)
				{
					// Non-query readers carry nothing to show and are closed here; a query's
					// reader was closed or handed over above.
					if (!reader.IsClosed)
					{
						reader.Close();
					}
				}
				// statementInfo turns timing and record counts into the line for the General pane.
				// A lone statement is prefixed with the operation's Name, and a lone non-query
				// also activates the pane.
				outString = statementInfo.ToString();
				if (simpleQuery)
				{
					if (!String.IsNullOrEmpty(Name))
					{
						outString = Name + ": " + outString;
					}
				}
				OutputMessage("General", outString, activateOutput, simpleQuery && !statementInfo.IsQuery);
				}
				catch (Exception ex)
				{
					// HasError makes the finally block unlock the connection even when the fetch
					// was postponed, and OnDone uses it to report the status.
					statementInfo.HasError = true;
					statementInfo.UserBreak = CancelRequested;

					try
					{
						if (reader != null)
						{
							// The reader may already be closed after a simple fetch.
							if (!reader.IsClosed)
							{
								reader.Close();
							}
						}
					}
					catch
					{
					}
					
					// An aborted operation is not reported through OnErrorMessage from a worker thread.
					canExit = false;


					
					// OnErrorMessage shows dialogs, so from the worker it runs on the UI thread.
					// After a cancel it is only queued, without waiting, and the loop cannot
					// continue. Without a cancel, an OperationAbortedException is not reported. A
					// true result means the user chose to go on with the next statement.
					if (inMainThread)
					{
						canExit = OnErrorMessage(ex);
					}
					else
					{
						if (CancelRequested)
						{
							Target.BeginInvoke(errorMessageHandler, new object[] {ex});
						}
						else
						{
							// If we are not in main thread, Invoke OnErrorMessage
							if (!(ex is OperationAbortedException))
							{
								canExit = (bool)(Target.Invoke(errorMessageHandler, new object[] {ex}));
							}
						}
					}
					if (canExit)
					{
						continue;
					}
					else
					{
						// Under a cancel, a non-fatal error is acknowledged and turned into
						// OperationAbortedException; any other error propagates and ends the run.
						if (CancelRequested && !ConnectionSupport.IsFatalError(ex))
						{
							AcknowledgeCancel();
							throw new OperationAbortedException();
						}
						throw;
					}
				}
			}
			
			// Tables are named only when some statement produced data and the last statement
			// raised no info message. Example: a single table gets the Table glossary text alone,
			// while three tables get that text followed by 1, 2 and 3.
			if (!hasInfoMessage && dataSet.Tables.Count > 0)
			{
				try
				{
					string tableName = GlossaryRes.Table;
					if (dataSet.Tables.Count == 1)
					{
						dataSet.Tables[0].TableName = tableName;
					}
					else if (dataSet.Tables.Count > 1)
					{
						for (int pos = 0; pos < dataSet.Tables.Count; pos++)
						{
							dataSet.Tables[pos].TableName = tableName + (pos + 1).ToString();
						}
					}
					if (textMode == false)
					{
						OnShowData(dataSet);
					}
				}
				catch (Exception ex)
				{
					// A failure while handing over the data is reported on the UI thread and then
					// rethrown, ending the run.
					if (inMainThread)
					{
						HandleErrorException(ex);
					}
					else
					{
						Target.BeginInvoke(exceptionHandler, new object[] {ex});
					}
					throw;
				}
			}
			}
			finally
			{
				// If connection provider is not external and connection wasn't released yet
				if (connectionSupport != null && this.externalConnection == null && !nested)
				{
					// A postponed fetch keeps the connection locked unless an error occurred. A
					// nested executor never unlocks, because it works on its parent's connection.
					if (!postponeClosing || statementInfo.HasError)
					{
						ConnectionSupport.UnlockIDbConnection(command.Connection);
						command.Connection = null;
					}
				}
				// Parameters, fragment text and the acquired flag are reset for the next run.
				// executedCount becomes the number of statements processed, or the index of the
				// statement whose exception ended the loop.
				command.Parameters.Clear();
				this.fragmentText = "";
				this.executedCount = statementIndex;
				this.connectionAcquired = false;
			}
		}

		protected virtual IDataReader ExecuteReader(IDbCommandExtension statementCommand, bool simpleQuery)
		{
			IDataReader reader = null;
			CommandBehavior commandBehaviour = CommandBehavior.Default;
			// KeyInfo is requested for row and schema statements, so the schema table carries the
			// key and base-table details that IsReadOnlySchema reads.
			if (statementInfo.SqlStatement.StatementType == SqlStatementType.RowResult || statementInfo.SqlStatement.StatementType == SqlStatementType.SchemaInfo)
			{
				commandBehaviour = CommandBehavior.KeyInfo;
			}
			// A lone grid query with a page length first tries a page reader. A provider that
			// cannot page throws InvalidOperationException, which sets pageLength to 0 for this
			// executor, so this and later runs read everything.
			if (simpleQuery && pageLength > 0 && textMode == false)
			{
				// Try to read the only page from the database
				try
				{
					statementInfo.StartTiming();
					reader = statementCommand.ExecutePageReader(commandBehaviour, pageOffset, pageLength);
					statementInfo.FinishTiming(TimingMode.Execute);
				}
				catch (InvalidOperationException ex)
				{
					pageLength = 0;
					Tracer.WriteException(ex);
				}
			}
			if (reader == null)
			{
				statementInfo.StartTiming();
				reader = statementCommand.ExecuteReader(commandBehaviour);
				statementInfo.FinishTiming(TimingMode.Execute);
			}
			// A reader with columns marks a query. RecordsAffected gives the count for other
			// statements; for queries it is replaced later by the fetched count.
			statementInfo.IsQuery = reader.FieldCount > 0;
			statementInfo.Records = reader.RecordsAffected;
			return reader;
		}
		
		protected virtual SqlExecutor CreateExecutor(bool nested)
		{
			// A provider that runs nested files must override this; the base throws
			// NotSupportedException.
			throw(new NotSupportedException());
		}

		protected IDataReader ExecuteFile(string moniker, SortedList nestedParameters)
		{
			// Runs a script file as a nested executor, copying this run's output, paging and error
			// settings into it. The method returns null.
			this.nestedExecutor = CreateExecutor(true);
			nestedExecutor.ConnectionSupport = this.ConnectionSupport;
			nestedExecutor.Moniker = moniker;
            nestedExecutor.TextMode = textMode;
			nestedExecutor.IsFragmentaryExecute = false;
			nestedExecutor.PageLength = this.PageLength;
			nestedExecutor.PageOffset = this.PageOffset;
			nestedExecutor.PutSqlToOutput = this.PutSqlToOutput;
			nestedExecutor.SqlSourceType = this.SqlSourceType;
			// The nested executor uses this run's current connection as its external one, so it
			// neither locks nor unlocks a connection of its own while the parent holds one.
			nestedExecutor.ExternalConnection = this.command.Connection;
			nestedExecutor.IgnoreAllErrors = this.InternalIgnoreAllErrors;
			nestedExecutor.errorProvider = this.errorProvider;

			// A modified open document is saved first so the file read below matches the editor;
			// refusing the save cancels.
			IDocument doc = ServiceManager.Documents.FindDocument(moniker);
			if (doc != null)
			{
				if (doc.Modified)
					if (!ServiceManager.Documents.SaveDocument(doc, SaveOptions.All, string.Empty))
						throw new OperationAbortedException();
			}

            StringBuilder fileQuery = null;
			
			// The file is read with Encoding.Default. Each key of nestedParameters is then
			// replaced literally by its value, in the SortedList's key order, so an earlier
			// replacement can produce text that a later key matches.
			System.IO.StreamReader sr = new StreamReader(moniker, System.Text.Encoding.Default);
			if (sr != null)
			{
				if (nestedParameters != null && nestedParameters.Count > 0)
				{
					fileQuery = new StringBuilder(sr.ReadToEnd());
				}
				else
				{
					nestedExecutor.Sql = sr.ReadToEnd();
				}
				sr.Close();
			}
			if (nestedParameters != null && nestedParameters.Count > 0)
			{
				for (int i = 0; i < nestedParameters.Count; i++)
				{
					fileQuery.Replace((string)nestedParameters.GetKey(i), (string)nestedParameters.GetByIndex(i));
				}
				nestedExecutor.Sql = fileQuery.ToString();
			}
			// Starting from the parent's count keeps the nested run out of simple-query mode, and
			// lets OnErrorMessage count the remaining statements across both runs.
			nestedExecutor.TotalStatementCount = this.script.Statements.Count;
			nestedExecutorStatementExecuting = new StatementExecuteEventHandler(OnnestedExecutorStatementExecuting);
			nestedExecutorCanceled = new EventHandler<AsyncOperationEventArgs>(OnnestedExecutorCanceled);
			nestedExecutorShowData = new EventHandler<ShowDataEventArgs>(OnnestedExecutorShowData);
			nestedExecutorDone = new EventHandler<AsyncOperationEventArgs>(OnnestedExecutorDone);
			nestedExecutor.StatementExecuting += nestedExecutorStatementExecuting;
			nestedExecutor.Canceled += nestedExecutorCanceled;
			nestedExecutor.ShowData += nestedExecutorShowData;
			nestedExecutor.Done += nestedExecutorDone;
			try
			{
				// A cancel inside the nested run cancels this one too; other failures are only
				// traced. The nested ignore-all answer is copied back so it also covers the
				// parent's remaining statements.
				nestedExecutor.Start(true);
			}
			catch (OperationAbortedException)
			{
				Cancel();
			}
			catch (Exception ex)
			{
				Tracer.WriteException(ex);
			}
			finally
			{
				ignoreAllErrorsInternal = nestedExecutor.ignoreAllErrorsInternal;
			}
			return null;
		}

		private void OnnestedExecutorStatementExecuting(object sender, object e)
		{
			OnStatementExecuting(sender, (JallaRel.Data.ISqlStatement)e);
		}

		private void OnnestedExecutorCanceled(object sender, AsyncOperationEventArgs e)
		{
			Cancel();
		}

		private void OnnestedExecutorShowData(object sender, ShowDataEventArgs e)
		{
			// Each table is removed from the nested DataSet before it is added here, because a
			// DataTable can belong to only one DataSet at a time. DoWork renames them all at the
			// end.
			while (e.DataSet.Tables.Count > 0)
			{
				DataTable dt = e.DataSet.Tables[0];
				e.DataSet.Tables.RemoveAt(0);
				string name = "";
				if (dataSet.Tables.Count > 0)
				{
					name = string.Format(CultureInfo.InvariantCulture, "Table{0}", dataSet.Tables.Count + 1);
				}
				dt.TableName = name;
				dataSet.Tables.Add(dt);
			}
		}

		private void OnnestedExecutorDone(object sender, AsyncOperationEventArgs e)
		{
			// Unhooks the nested executor. If this run had no connection, it adopts the nested
			// one's, so the parent's finally block releases it.
			nestedExecutor.StatementExecuting -= nestedExecutorStatementExecuting;
			nestedExecutor.Canceled -= nestedExecutorCanceled;
			nestedExecutor.Done -= nestedExecutorDone;
			nestedExecutorShowData -= nestedExecutorShowData;
			nestedExecutorStatementExecuting = null;
			nestedExecutorCanceled = null;
			nestedExecutorDone = null;
			nestedExecutorShowData = null;
			if (command.Connection == null && nestedExecutor.command.Connection != null)
			{
				command.Connection = nestedExecutor.command.Connection;
			}
		}

		protected virtual bool NeedShowParameter(System.Data.Common.DbParameter param)
		{
			// Output, input-output and return-value parameters carry results back from the server,
			// so only these call for the after-execute dialog.
			return (param.Direction == ParameterDirection.Output
				|| param.Direction == ParameterDirection.InputOutput
				|| param.Direction == ParameterDirection.ReturnValue);
		}

		protected override void OnDone(AsyncOperationEventArgs e)
		{
			// Packs the results into a DoneResult on e.Parameter for OnExecutorDone, then clears
			// per-run state. A summary line is prepared only for verbose scripts. The status is
			// the script-success text for a script without errors, and otherwise the status of the
			// last statement run.
			DoneResult result = new DoneResult();
			if (verbose && script.Statements.Count > 1)
			{
				result.Message = string.Format(SR.SqlDocument_Done, Name);
				result.ActivateOutput = this.activateOutput;
				result.PutSqlToOutput = this.PutSqlToOutput;
				result.SourceType = this.SqlSourceType;
			}
			if (!statementInfo.HasError && script.Statements.Count > 1)
			{
				result.StatusText = SR.SqlDocument_ScriptSucceded;
			}
			else
			{
				result.StatusText = statementInfo.StatusText;
			}
			statementInfo.StatementText = "";
			statementInfo.SqlStatement = null;
			dataSet = null;
			this.totalStatementCount = 0;
			e.Parameter = result;
			base.OnDone(e);
		}

		private void OnExecutorDone(object sender, AsyncOperationEventArgs e)
		{
			// Handles Done through the constructor's subscription. It brings output forward if
			// asked, writes the summary to the General pane and the SQL log, and sets the
			// operation's status text.
			if (disposed)
			{
				return;
			}
			DoneResult result = (DoneResult)e.Parameter;
			if (!string.IsNullOrEmpty(result.Message))
			{
				if (result.ActivateOutput)
				{
					ServiceManager.Windows.ShowWindowThreadSafe(ServiceManager.Output.Window, false);
				}
				ServiceManager.Output.OutputString("General", result.Message, false);
				if (result.PutSqlToOutput)
				{
					QueryHelper.OutputTextToSqlLog(result.SourceType, result.Message, false, null);
				}
			}
			((AsyncUIOperation)e.AsyncOperation).StatusText = result.StatusText;
		}

		protected override void OnCompleted(AsyncOperationEventArgs e)
		{
			// The after-execute parameter dialog is requested only when no error was shown, the
			// last info message was not an error, and some parameter is output, input-output or a
			// return value. A new connection is created for the dialog's editor.
			if (firstError == null)
			{
				if (hasInfoMessage == false || infoMessageType != ErrorCategory.Error)
				{
					foreach (System.Data.Common.DbParameter param in executeParameters)
					{
						if (NeedShowParameter(param))
						{
							CompletedResult result = new CompletedResult();
							result.Factory = ConnectionSupport.Factory;
							result.Connection = ConnectionSupport.CreateIDbConnection();
							result.Parameters = executeParameters;
							e.Parameter = result;
							break;
						}
					}
				}
			}
			base.OnCompleted(e);
		}

		private void OnExecutorCompleted(object sender, AsyncOperationEventArgs e)
		{
			if (disposed)
			{
				return;
			}
			// Only OnCompleted puts a CompletedResult into e.Parameter; any other value means no
			// dialog.
			CompletedResult result = e.Parameter as CompletedResult;
			if (result != null)
			{
				ParametersControl cntrl = (ParametersControl)result.Factory.CreateObject("ParametersEditor");
				cntrl.Connection = result.Connection;
				cntrl.AfterExecute = true;
				ParametersForm frm = new ParametersForm(result.Parameters, cntrl);
				frm.ShowDialog(ServiceManager.MainWindow);
			}
		}

		private void OnExecutorShowData(object sender, ShowDataEventArgs e)
		{
			if (disposed)
			{
				return;
			}
			SetAdditionalProperties(e.DataSet);
		}

		protected virtual bool OpenMultipleCursors(System.Data.DataSet dataSet, System.Data.Common.DbParameterCollection parameters, System.Data.IDataReader reader)
		{
			// Providers that return several cursors override this. A true result means the DataSet
			// was filled, and the single-table path is skipped.
			return false;
		}

		protected virtual IDataReader ProcessExtendedStatement()
		{
			// The base returns null, so DoWork skips the result handling of an extended statement.
			return null;
		}

		protected virtual void SetAdditionalProperties(DataSet dataSet)
		{
		}

		protected virtual void AddInfoHandler()
		{
		}

		protected virtual void CheckHandlersCreated()
		{
		}
	
		protected IError OutputInfoMessage(string infoMessage)
		{
			// Reports a server message with the category in infoMessageType, as an error-list
			// entry when there is a moniker and as a plain output line otherwise.
			infoMessage = MiscUtils.RemoveEmptyLines(infoMessage);
			string errorStr = (infoMessageType == ErrorCategory.Error) ?
				GlossaryRes.Error : GlossaryRes.Warning;
			errorStr += ": " + infoMessage;
			IError error = null;
			if (this.Moniker != "" && this.Moniker != null)
			{
				// Info messages are placed at the statement start. The fragment column offset is
				// added only when the statement starts on the fragment's first line.
				int line = statementInfo.SqlStatement.LineNumber + statementInfo.ScriptPosition.Y + 1;
				int column = statementInfo.SqlStatement.LinePosition + 1;
				if (statementInfo.SqlStatement.LineNumber == 0)
				{
					column += statementInfo.ScriptPosition.X;
				}
				error = AddError(infoMessageType, infoMessage, Moniker,
					line, column, this.errorProvider, connectionSupport);
				ServiceManager.Output.OutputErrorString("General", Moniker + ": " + errorStr, error);
			}
			else
			{
				ServiceManager.Output.OutputString("General", errorStr, false);
			}
			return error;
		}

		protected virtual void RemoveInfoHandler()
		{
		}

		protected IError AddError(ErrorCategory category, string description, string moniker, int line, int character, IErrorProvider errorProvider, IDataConnectionSupport support)
		{
			// Builds a zero-width span at the given 1-based position. Without an error provider,
			// the error goes to the global list, tagged with EditorFactoryId; otherwise the
			// provider creates it.
			TextSpan textSpan = new TextSpan(character, line, character, line);
			IError error;
			if (errorProvider == null)
			{
				error = new Error(null, category, description, moniker, textSpan);
				error.EditorFactoryId = this.EditorFactoryId;
				ServiceManager.ErrorList.Add(error);
			}
			else
			{
				error = errorProvider.AddError(category, description, moniker, textSpan);
			}
			return error;
		}

		protected void ErrorLineCorrection(ref int errorLine, ref int errorPosition, StatementInfo statementInfo, bool isDbException = true)
		{
			if (statementInfo.SqlStatement == null)
			{
				return;
			}
			// Maps an error position relative to the statement to 1-based editor coordinates. The
			// statement's start column is added only on its first line, and the fragment's start
			// column only on the fragment's first line. Example: statement at line 2, column 4,
			// error on its line 0 at column 3, fragment at (0,10): line 2+0+0+1 = 3, column 3+4+1
			// = 8. A position found in the script's text (not the server's) is already the script's.
			int line = (isDbException ? statementInfo.SqlStatement.LineNumber : 0) + errorLine;
			int column = errorPosition;
			if (errorLine == 0 && isDbException)
			{
				column += statementInfo.SqlStatement.LinePosition;
			}
			if (line == 0)
			{
				column += statementInfo.ScriptPosition.X;
			}
			line += statementInfo.ScriptPosition.Y + 1;
			// A negative column maps to 0 instead of a 1-based position. Example: -1 becomes 0,
			// while 0 becomes 1.
			column = column >= 0 ? column + 1 : 0;
			errorLine = line;
			errorPosition = column;
		}

		protected virtual IList ProcessErrorParsing(StatementInfo statementInfo, string exceptionMessage, Exception e)
		{
			// No position is parsed from the message here, so the error lands at the start of the
			// statement, with infoMessageType as its category.
			int errorLine = 0;
			int errorPosition = 0;
			ArrayList errors = new ArrayList();
			ErrorLineCorrection(ref errorLine, ref errorPosition, statementInfo);
			IError error = AddError(infoMessageType, exceptionMessage, Moniker,
				errorLine, errorPosition, this.errorProvider, connectionSupport);
			if (error != null)
			{
				errors.Add(error);
			}
			return errors;
		}

		protected void ShowErrorList(IError error, bool canContinue)
		{
			// Remembers the first error of the run. While the run can go on, the list is shown
			// without focus, only for that first error. When the run stops, the list is activated,
			// and the editor and the list move to the first error.
			if (error != null && moniker != null && moniker != "")
			{
				if (NavigateToError)
				{
					if (canContinue && this.firstError == null)
					{
						ServiceManager.ErrorList.Window.ShowNoActivate();
					}
					if (firstError == null)
					{
						firstError = error;
					}
					if (canContinue == false)
					{
						ServiceManager.ErrorList.Window.Activate();
						if (this.errorProvider != null)
						{
							this.errorProvider.NavigateToError(firstError);
						}
						ServiceManager.ErrorList.SelectError(firstError);
					}
				}
			}
		}

		protected IError OutputErrorMessages(IList errors)
		{
			// Writes each error to the General pane, with line and column when Line is above 0. A
			// lone statement is prefixed with the moniker. The result is the first error of this
			// list, not the run's. Writing any error stops later statements from bringing output
			// forward.
			IError firstError = null;
			foreach (Error error in errors)
			{
				if (firstError == null)
				{
					firstError = error;
				}
				string outputString;
				if (error.Category != ErrorCategory.Information)
				{
					if (error.Line > 0)
					{
						outputString = string.Format(SR.ErrorWithPosition, error.Line,
							error.Column, error.Description);
					}
					else
					{
						outputString = string.Format(DbErrorsRes.ErrorGeneral, error.Description);
					}
				}
				else
				{
					outputString = error.Description;
				}
				if (script.Statements.Count <= 1)
				{
					outputString = this.Moniker + ": " + outputString;
				}
				ServiceManager.Output.OutputErrorString("General", outputString, error);
				activateOutput = false;
			}
			return firstError;
		}

		private bool HandleErrorException(Exception exception)
		{
			ServiceManager.HandleException(this, exception);
			return false;
		}

		private bool OnErrorMessage(Exception exception)
		{
			// A true result means the worker goes on to the next statement. Null references go to
			// the general handler, and an InvalidOperationException on a closed connection cancels
			// at once.
			if (disposed)
			{
				return false;
			}
			if (exception is NullReferenceException)
			{
				ServiceManager.HandleException(this, exception);
				return false;
			}
			if (exception is InvalidOperationException && connectionSupport.IsOpen == false)
			{
				lock (this)
				{
					DoCancel();
				}
				return false;
			}
			{
				bool isFatalException = ConnectionSupport.IsFatalError(exception);
				IError firstError = null;
				string errorMessage = null;
				// After a user cancel the message is a stop warning; otherwise it is the exception
				// text as an error. It goes to the error list when there is a moniker, and
				// otherwise to output and, when called from the worker, a message box.
				if (this.CancelRequested && !isFatalException)
				{
					errorMessage = SR.SqlDocument_ExecutionStopped;
					this.infoMessageType = ErrorCategory.Warning;
				}
				else
				{
					errorMessage = MiscUtils.RemoveEmptyLines(exception.Message);
					this.infoMessageType = ErrorCategory.Error;
				}

				if (this.moniker != null && this.moniker != "")
				{
					IList errors = ProcessErrorParsing(this.statementInfo, errorMessage, exception);
					firstError = OutputErrorMessages(errors);
				}
				else
				{
					OutputMessage("General", errorMessage, activateOutput, true);
					if (!this.CancelRequested && !this.inMainThread && ShowErrorMessages)
					{
						ServiceManager.Messages.ShowError(null, exception);
					}
				}
				// Only a non-fatal error without a cancel can continue, and only while
				// stop-on-error is off and statements remain; the user is asked unless all errors
				// are ignored. Example: with 5 statements, an error at index 1 leaves 5-1-1 = 3,
				// so the user is asked; at index 4 none remain and the run stops.
				bool canContinue = !isFatalException && !CancelRequested;
				if (canContinue)
				{
					// In a nested run the total also includes the parent's statements. A parent of
					// 3 and a nested script of 4 give 7, so an error at nested index 1 leaves
					// 7-1-1-1 = 4.
					int remainingStatements = (this.totalStatementCount != this.script.Statements.Count)
					                          ? this.totalStatementCount - 1 - this.statementInfo.SqlStatementIndex
					                          : this.script.Statements.Count - this.statementInfo.SqlStatementIndex;
					remainingStatements--;
					if (!stopOnError && remainingStatements > 0)
					{
						if (!this.InternalIgnoreAllErrors)
						{
							int result = ServiceManager.Messages.ShowCustomMessage(null,
								string.Format(SR.SqlExecutor_CanContinue, Moniker, exception.Message),
								Application.SafeTopLevelCaptionFormat,
								new string[]
								{SR.Stop, SR.Continue, Devart.Shell.GlossaryRes.IgnoreAllErrors},
								0, 1, MessageBoxIcon.Warning);
							// The buttons are Stop (0), Continue (1) and Ignore all (2). Ignore
							// all sets both flags, so later errors in this run and in following
							// runs go on without asking; Stop cancels.
							ignoreAllErrorsInternal = (result == 2);
							ignoreAllErrors = ignoreAllErrorsInternal;
							canContinue = (result > 0);
							
							if (!canContinue)
							{
								Cancel();
							}
						}
					}
					else
					{
						canContinue = false;
					}
				}
				ShowErrorList(firstError, canContinue);
				return canContinue;
			}
		}

		protected virtual bool CheckValue(System.Data.Common.DbParameter param, object value)
		{
			return true;
		}

		protected virtual bool NeedConnection(ISqlStatement statement)
		{
			return true;
		}

		public event EventHandler<ShowDataEventArgs> ShowData
		{
			// Synchronized accessors lock the instance, the same lock the property accessors take.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				showData += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				showData -= value;
			}
		}

		protected void OnShowData(DataSet dataSet)
		{
			// Raised directly on the main thread or in a nested executor. From any other thread it
			// is queued to the UI thread with BeginInvoke, without waiting.
			if (showData != null)
			{
				if (inMainThread || nested)
				{
					showData.Invoke(this, new ShowDataEventArgs(dataSet));
				}
				else
				{
					Target.BeginInvoke(showData, new Object[] {this, new ShowDataEventArgs(dataSet)});
				}
			}
		}

		public event StatementExecuteEventHandler StatementExecuting
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				statementExecuting += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				statementExecuting -= value;
			}
		}

		protected void OnStatementExecuting(object sender, ISqlStatement statement)
		{
			// From a thread other than the main or current one, the handlers run through
			// FireAsync. The worker waits in one-second steps until they finish or a cancel is
			// requested; 258 is the value of WaitHandle.WaitTimeout.
			if (inMainThread || inCurrentThread)
			{
				if (this.statementExecuting != null)
				{
					this.statementExecuting.Invoke(sender, statement);
				}
			}
			else
			{
				IAsyncResult result = FireAsync(this.statementExecuting, new object[] {sender, statement});
				if (result != null)
				{
					do
					{
						if (this.CancelRequested)
						{
							break;
						}
					}
					while (WaitHandle.WaitAny(new WaitHandle[] {result.AsyncWaitHandle}, 1000, false) == 258);
				}
			}
		}
	
		protected void OutputMessage(string pane, string message, bool activateOutput, bool activatePane)
		{
			// Writes nothing when Verbose is off. Once a message has activated another pane,
			// General messages stop activating the General pane until InternalOnStart resets the
			// flag, so the other pane stays in front.
			if (!verbose)
			{
				return;
			}
			if (activateOutput)
			{
				ServiceManager.Windows.ShowWindowThreadSafe(ServiceManager.Output.Window, false);
			}
			if (pane == "General")
			{
				if (this.activateGeneralPane == false)
				{
					activatePane = false;
				}
			}
			else if (activatePane)
			{
				this.activateGeneralPane = false;
			}
			ServiceManager.Output.OutputString(pane, message, activatePane);
		}

		protected virtual DataFormatter CreateDataFormatter(IDataReader reader, bool unicode)
		{
			return new DataFormatter(reader);
		}

		protected int ShowTextData(IDataReader reader)
		{
			// Writes a text-mode result to the TextResult pane: a header, one line per row, then a
			// done line with the count, which is also returned. A cancel stops after the current
			// row, and the finally block closes the reader whatever happens.
			try
			{
				int fetchRecordCount = 0;
				DataFormatter formatter = CreateDataFormatter(reader, (bool) connectionSupport.GetProperty("Unicode"));
				IOutputService outputService = ServiceManager.Output;
				string textResult = "TextResult";
				outputService.OutputString(textResult, string.Format(SR.SqlDocument_RetrievingData, Name), false);
				outputService.OutputString(textResult, formatter.FormatHeader(), false);
				while (reader.Read())
				{
					outputService.OutputString(textResult, formatter.FormatRecord(), false);
					fetchRecordCount++;
					if (CancelRequested)
					{
						break;
					}
				}
				ServiceManager.Windows.ShowWindowThreadSafe(ServiceManager.Output.Window, false);
				outputService.OutputString(textResult, string.Format(SR.SqlDocument_Done,
					Name + ", " + string.Format(SR.FetchResult, fetchRecordCount)), true);
				return fetchRecordCount;
			}
			finally
			{
				reader.Close();
			}
		}

		protected virtual void TuneParameters(IDataParameterCollection parameters)
		{
			// Rebuilds command's parameters from its current text, or leaves none for schema add,
			// schema drop and volatile statements. They are then filled by name from the user's
			// list.
			if ((statementInfo.SqlStatement.StatementType != SqlStatementType.AddSchema)
				&& (statementInfo.SqlStatement.StatementType != SqlStatementType.DropSchema)
				&& (statementInfo.SqlStatement.StatementType != SqlStatementType.Volatile))
			{
				this.command.CreateParameters();
			}
			else
			{
				this.command.Parameters.Clear();
			}

			TuneParameters(command.Parameters, parameters);
		}

		private void TuneParameters(IDataParameterCollection target, IList source)
		{
			// Replaces each target parameter whose name appears in source with a clone of the
			// source one. Names found only in source are ignored, and unmatched target parameters
			// keep their parsed state.
			int index;
			int i = 0;
			while (i < source.Count)
			{
				index = target.IndexOf(((IDbDataParameter)source[i]).ParameterName);
				if (index > -1)
				{
					((IList)target)[index] = ((ICloneable)source[i]).Clone();
				}
				i++;
			}
		}
		
		private bool IsReadOnlySchema(DataTable schemaTable)
		{
			// A result is editable only when its non-expression columns share the first row's base
			// table, schema and catalog. An empty schema, a first column without a base table, or
			// a column from another table makes it read-only. Example: two columns of one table
			// are editable, while a join of two tables is read-only.
			bool readOnly = false;
			if (schemaTable.Rows.Count > 0)
			{
				string firstSchema = "";
				string firstTable = "";
				string firstCatalog = string.Empty;
				// The comparison is anchored on row 0. If that row is an expression column its
				// names are never recorded, and later columns are compared with empty strings.
				for (int i = 0; i < schemaTable.Rows.Count; i++)
				{
					object value = schemaTable.Rows[i]["IsExpression"];
					if (value == System.DBNull.Value || !((bool)value))
					{
						value = schemaTable.Rows[i]["BaseSchemaName"];
						string schemaName = System.Convert.IsDBNull(value) ? null : ((string)value);
						value = schemaTable.Rows[i]["BaseTableName"];
						string tableName = System.Convert.IsDBNull(value) ? null : ((string)value);
						value = schemaTable.Rows[i]["BaseCatalogName"];
						string catalogName = System.Convert.IsDBNull(value) ? null : ((string)value);
						if (i == 0)
						{
							if (string.IsNullOrEmpty(tableName))
							{
								readOnly = true;
								break;
							}
							firstSchema = schemaName;
							firstTable = tableName;
							firstCatalog = catalogName;
						}
						else
						{
							if (firstSchema != schemaName || firstTable != tableName || firstCatalog != catalogName)
							{
								readOnly = true;
								break;
							}
						}
					}
				}
			}
			else
			{
				readOnly = true;
			}
			return readOnly;
		}

		private IDbConnection GetConnection()
		{
			// An external connection is returned as it is, without locking. Otherwise the support
			// is opened for this operation and a connection is locked for DatabaseName, which the
			// caller must unlock. Null means there is no connection support.
			if (this.externalConnection != null)
			{
				return this.externalConnection;
			}
			if (connectionSupport != null)
			{
				this.connectionSupport.OpenFromAsyncOperation(this);
				return this.connectionSupport.LockIDbConnection(DatabaseName);
			}
			return null;
		}

		#region IAsyncSqlOperation implementing

		public bool IsPropertySupported(string propertyName)
		{
			// A name-based property bag with exactly six names. GetProperty and SetProperty throw
			// ArgumentException for any other name, and SetProperty's casts throw
			// InvalidCastException for a value of the wrong type.
			if ((propertyName == "SqlType") || (propertyName == "ExternalConnection") || (propertyName == "IgnoreAllErrors") || (propertyName == "PutSqlToOutput") || (propertyName == "ShowErrorMessages") || (propertyName == "Verbose"))
			{
				return true;
			}
			return false;
		}

		public object GetProperty(string propertyName)
		{
			if (propertyName == "PutSqlToOutput")
			{
				return this.PutSqlToOutput;
			}
			if (propertyName == "SqlType")
			{
				return this.SqlSourceType;
			}
			if (propertyName == "ExternalConnection")
			{
				return this.ExternalConnection;
			}
			if (propertyName == "IgnoreAllErrors")
			{
				return IgnoreAllErrors;
			}
			if (propertyName == "ShowErrorMessages")
			{
				return ShowErrorMessages;
			}
			if (propertyName == "Verbose")
			{
				return Verbose;
			}
			throw(new ArgumentException(string.Format(UnknownPropertyMessage, propertyName)));
		}

		public void SetProperty(string propertyName, object value)
		{
			if (propertyName == "PutSqlToOutput")
			{
				PutSqlToOutput = (bool)value;
				return;
			}
			if (propertyName == "SqlType")
			{
				SqlSourceType = (SqlSourceType)value;
				return;
			}
			if (propertyName == "ExternalConnection")
			{
				ExternalConnection = (IDbConnection)value;
				return;
			}
			if (propertyName == "IgnoreAllErrors")
			{
				IgnoreAllErrors = (bool)value;
				return;
			}
			if (propertyName == "ShowErrorMessages")
			{
				ShowErrorMessages = (bool)value;
				return;
			}
			if (propertyName == "Verbose")
			{
				Verbose = (bool)value;
				return;
			}

			throw(new ArgumentException(string.Format(UnknownPropertyMessage, propertyName)));
		}

		#endregion

		/// <summary>
		/// Carries what OnDone computed to OnExecutorDone through the event's Parameter.
		/// </summary>
		private class DoneResult
		{
			public bool ActivateOutput;
			public string Message;
			public bool PutSqlToOutput;
			public SqlSourceType SourceType;
			public string StatusText;
		}

		/// <summary>
		/// Carries what the after-execute parameter dialog needs from OnCompleted to
		/// OnExecutorCompleted.
		/// </summary>
		private class CompletedResult
		{
			public IDatabaseProviderObjectFactory Factory;
			public IDbConnection Connection;
			public IDataParameterCollection Parameters;
		}
	}
}
