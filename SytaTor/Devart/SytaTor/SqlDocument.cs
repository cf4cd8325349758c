using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Runtime;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Devart.Shell;
using Devart.Shell.Utils;
using Devart.Shell.Wizards;
using OperationAbortedException = Devart.Shell.OperationAbortedException;

namespace Devart.SytaTor
{
  /// <summary>
  /// Document for Sql file.
  /// Extends the ConnectedDocument document feature.
  /// </summary>
  public class SqlDocument : ConnectedDocument, ISqlDocument, IPersistFileFormat
  {
    private const string stubText = "dummyText";
    const string errorInvalidArgument = "Invalid argument \"{0}\" in method \"{1}\".";

    private const string rootName                  = "SqlDocument";
    private const string connectionStringName      = "ConnectionString";
    private const string providerName              = "DatabaseProvider";
    private const string providerVersionName       = "ProviderVersion";
    private const string schemaVersionName         = "SchemaVersion";
    private const string propertiesName            = "Properties";
    private const string connectionName            = "Connection";
    private const string fieldNameName             = "Name";
    private const string directionName             = "Direction";
    private const string parameterDbTypeName       = "DbType";
    private const string sqlName                   = "Sql";
    private const string currentVersion            = "2.0";
    private const string parametersName            = "Parameters";
    private const string parameterName             = "Parameter";
    private const string viewsName                 = "Views";
    private const string viewName                  = "View";
    private const string activeName                = "Active";

    private IDocumentView activeView;
    private bool virtualValue;
    private bool loading;
    private bool inBlockExecution;
    private bool allowChangeConnection = true;
    private Encoding encoding = Encoding.Default;

    private SqlQueryHistory undoManager = new SqlQueryHistory();

    /// <summary>
    /// Constructor for SqlDocument class.
    /// </summary>
    /// <param name="factory">DatabaseProvider factory.</param>
    /// <param name="fileName">Full name of the document.</param>
    /// <param name="initialView">Inital name of the view.</param>
    /// <param name="hierarchy">Hierarchy</param>
    /// <param name="item">Node</param>
    public SqlDocument(IDatabaseProviderObjectFactory factory, string fileName, string initialView, IHierarchy hierarchy, INode item)
      : base(factory, hierarchy, item, initialView)
    {
      this.fileName = fileName;
      this.Name = fileName;

      // create and add text view 
      views.Add(new DocumentView("Text", GlossaryRes.Text, sqlName, string.Empty, 1800));
      // create and add data view
      views.Add(new DocumentView("Data", GlossaryRes.Data, "Data", string.Empty, 1802));

      if (!string.IsNullOrEmpty(initialView))
        CreateViewControl(views[initialView]);

      // create data view if it is neccessary
      if ((bool)ServiceManager.Options.GetValue("DataEditor", "ShowDataView") && initialView != "Data")
        CreateViewControl(views["Data"]);

      // create text view if document has "Design" initial view
      if (initialView == "Design")
        CreateViewControl(views["Text"]);

      if (!string.IsNullOrEmpty(initialView))
        activeView = views[initialView];

      IDataConnection connection = null;
      // Always true here, so the explorer's current connection is always consulted first.
      if (connection == null) { 
        IExplorerService explorerService = ServiceManager.GetService<IExplorerService>();
        if (explorerService != null)
          connection = explorerService.CurrentConnection;
      }

      // The explorer connection is used only when it belongs to this provider; otherwise the first
      // registered connection of the same provider is taken, and none may match.
      if (connection != null && connection.Provider == factory.Guid)
        ConnectionSupport = connection.ConnectionSupport;
      else  {
        // get connection support object from the explorer data connection list
        for (int i = 0; i < ServiceManager.GetService<IDataConnectionService>().Count; i++) {
          if (ServiceManager.GetService<IDataConnectionService>()[i].Provider == factory.Guid) {
            ConnectionSupport = ServiceManager.GetService<IDataConnectionService>()[i].ConnectionSupport;
            break;
          }
        }
      }

      textMode = (bool)ServiceManager.Options.GetValue("Document", "TextDataViewMode");

      // A document opened straight into the Data view shares this document's executor with the
      // grid.
      if (initialView == "Data")
        (views["Data"].Control as IDataView).SqlExecutor = this.SqlExecutor;

      RegisterCommands();
    }

    /// <summary>
    /// The document of the provider whose container is given, read and written in the encoding.
    /// </summary>
    public SqlDocument(IIocContainer container, string fileName, string initialView, Encoding encoding, IHierarchy hierarchy, INode item)
      : this(container.Resolve<IDatabaseProviderObjectFactory>(), fileName, initialView, hierarchy, item) {
      this.encoding = encoding ?? Encoding.Default;
    }

    public bool AllowChangeDatabase { get; set; } = true;

    public IAsyncSqlOperation AsyncSqlOperation {
      get { return this.SqlExecutor; }
    }

    /// <summary>
    /// Returns true if current document is enabled to change connection, false implies that the connection is not allow to be changed.
    /// </summary>
    public bool AllowChangeConnection {
      get { return allowChangeConnection; }
      set { allowChangeConnection = value; }
    }

    bool IConnectable.AllowChangeConnection {
      get { return this.AllowChangeConnection; }
    }

    public bool TextMode {
      get { return textMode; }
    }

    /// <summary>
    /// Changes connection support in different cases:
    /// 1) sets connection support for this document.
    /// 2) change connection to the new one.
    /// </summary>
    public override IDataConnectionSupport ConnectionSupport {
      set { SetConnectionSupport(value, false); }
    }

    /// <summary>
    /// Depends on: executor
    /// true if the current document if Debuggable and the executor object is not assigned or done it's work.
    /// </summary>
    public override bool CanLaunchDebug {
      get {
        return base.CanLaunchDebug && 
          (sqlExecutor != null && sqlExecutor.IsDone || sqlExecutor == null);
      }
    }

    /// <summary>
    /// Returns true, returns always true.
    /// </summary>
    public override bool Debuggable {
      get {
        return true;
      }
    }

    /// <summary>
    /// Returns sql query that is displayed in the TextEditor.
    /// </summary>
    public string Sql {
      get {
        // The stub marks text typed by the user that has not yet been copied into the history; it
        // is copied from the editor on first read so the returned statement reflects the edits.
        if (stubText == undoManager.GetInitialText())
          undoManager.SetInitialText(textEditor.Text);
        return undoManager.GetState().GetSqlStatement();
      }
      set {
        undoManager.SetInitialText(value);
        if(textEditor != null)
          Text = value;
        textModifiedByUser = true;
      }
    }

    /// <summary>
    /// The index of the image of the resource dll.
    /// </summary>
    public override int ImageId {
      get {
        if (initialView == "Design")
          return 1003;
        if (initialView == "Data")
          return 1005;
        return 1001;
      }
    }

    /// <summary>
    /// If property is true we can just execute the query, but we can't save it.
    /// If is set to false we can save the query and also execure it.
    /// </summary>
    public override bool Virtual {
      get { 
        return virtualValue; 
      } 
      set {
        virtualValue = value;
        if (virtualValue)
          IsNew = false;
      }
    }

    public override bool Modified {
      get {
        return base.Modified;
      }
    }

    public override SqlExecutor SqlExecutor {
      get {
        // Created lazily so the completion, cancel and failure handlers are attached exactly once.
        if (sqlExecutor == null) {
          sqlExecutor = base.SqlExecutor;
          sqlExecutor.SqlSourceType = Devart.SytaTor.Utils.SqlSourceType.Editor;
          sqlExecutor.Canceled += new EventHandler<AsyncOperationEventArgs>(sqlExecutor_Canceled);
          sqlExecutor.Completed += new EventHandler<AsyncOperationEventArgs>(sqlExecutor_Completed);
          sqlExecutor.Failed += new EventHandler<AsyncExceptionEventArgs>(sqlExecutor_Failed);
        }
        return sqlExecutor;
      }
    }

    /// <summary>
    /// The "Sql" UI context (StudioUI's AddDocumentBars): the SQL and Connection toolbars show
    /// while the document is active.
    /// </summary>
    public override Guid UIContext {
      get { return UI.UIContexts.SqlID; }
    }

    public override bool CanRedo {
      get {
        return false;
      }
    }

    public override bool CanUndo {
      get {
        return false;
      }
    }

    public override void OpenView(IDocumentView view) {
      base.OpenView(view);
    }

    /// <summary>
    /// Finishes data editing and synchronizes the text before the active view changes.
    /// </summary>
    public override void OnActiveViewChanging(IDocumentView view, ref bool cancel) {
      Control activeControl = Window.ActiveView != null ? Window.ActiveView.Control : null;
      // Pending grid edits are committed before the Data view loses focus.
      if (activeControl != null && activeControl == views["Data"].Control)
        ((IDataView)views["Data"].Control).EndEdit();

      if (view.Control == textEditor) {
        textEditor.SetProperty("ShowNavigationBar", false);
        // The first switch to the text view returns early, skipping the text resync done for later
        // switches.
        if (firstTextViewOpen) {
          firstTextViewOpen = false; return;
        }
      }
      else if (Window.ActiveView != null && Window.ActiveView == views["Design"]) {
      // Leaving the Design view for Data or Plan pushes the current Sql into the editor so both
      // views run the same text.
      if (view.Name == "Data" || view.Name == "Plan") {
          if (textEditor != null)
            Text = Sql;
        }
      }
    }

    public override void OnActiveViewChanged(IDocumentView view) {
      base.OnActiveViewChanged(view);
      activeView = view;
    }

    public override void OnClose() {
      base.OnClose();
    }

    /// <summary>
    /// Returns true if it is available to execute sql query.
    /// </summary>
    /// <returns>If connection support is not assigned, return false.
    /// If executor object is assigned and it does not finished work - return false,
    /// Else return true</returns>
    public override bool CanExecute() {
      return ConnectionSupport != null &&
       SqlExecutor.IsDone && !IsSqlEmpty;        
    }

    public override void StartExecution() {
      StartExecution(false);
    }

    public bool CanExecuteSelection() {
      bool result = CanExecute();
      if (result)
        result = Window != null && Window.ActiveView == Views["Text"] &&
          textEditor != null && textEditor.SelectedText != string.Empty;

      return result;
    }
    
    /// <summary>
    /// Starts executing the object.
    /// </summary>
    public void StartExecution(bool inCurrentThread) {
      try {
        if (SqlExecutor.IsDone) {
          SqlExecutor.Name = Name;
          SqlExecutor.Moniker = Moniker;
          SqlExecutor.DatabaseName = DatabaseName;
          SqlExecutor.Sql = Sql;
          SqlExecutor.IsFragmentaryExecute = false;
          GetPaginalOptions();
          // Block execution runs synchronously through Invoke with text mode off; otherwise the
          // run starts asynchronously and honours the redirect-to-output setting.
          if (inBlockExecution) {
            sqlExecutor.TextMode = false;
            SqlExecutor.Invoke();
          }
          else {
            sqlExecutor.TextMode = textMode;
            SqlExecutor.Start(inCurrentThread);
          }
        }
      }
      catch (AlreadyRunningException e) {
        Tracer.WriteException(e);
      }
    }

    public void StartFragmentExecution(string text, Rectangle range) {
      if (SqlExecutor.IsDone) {
        SqlExecutor.Name = Name;
        SqlExecutor.Moniker = Moniker;
        SqlExecutor.DatabaseName = DatabaseName;
        SqlExecutor.Sql = Sql;
        SqlExecutor.IsFragmentaryExecute = true;
        SqlExecutor.FragmentRange = range;
        SqlExecutor.FragmentText = text;
        sqlExecutor.TextMode = textMode;
        GetPaginalOptions();
        SqlExecutor.Start();
      }
    }
    
    public void Execute() {
      if (SqlExecutor.IsDone) {
        ServiceManager.Wait.Start();
        // The flag is reset in finally so a failed run does not leave later executions stuck in
        // block mode.
        inBlockExecution = true;
        try {
          StartExecution();
        }
        finally {
          inBlockExecution = false;
          ServiceManager.Wait.Stop();
        }
      }
    }
    
    /// <summary>
    /// Performs work to set the connection support object for the current document.
    /// </summary>
    /// <param name="connectionSupport">It is object that is used to change the connection property.</param>
    /// <param name="forceChange">If value is true, the object can't check the executor.IsDone value, that implies 
    /// that connection support property can be changed even if executor object has not finished execution.</param>
    private void SetConnectionSupport(IDataConnectionSupport connectionSupport, bool forceChange) {
      // Changing the connection mid-run is refused unless forced, since the executor is still
      // using the current one.
      if (!forceChange && !SqlExecutor.IsDone)
        throw new MessageException(SR.CannotChangeConnectionWhileOperation);

      // The data view and executor are updated only on a real change; the base property is
      // assigned either way.
      if (ConnectionSupport != connectionSupport) {
        // set connection support for the data view if data view exists
        if (views["Data"] != null && views["Data"].Control != null)
          ((IDataView)views["Data"].Control).ConnectionSupport = connectionSupport;

        // change executor's connection support
        if (sqlExecutor != null)
          sqlExecutor.ConnectionSupport = connectionSupport;
      }
      base.ConnectionSupport = connectionSupport;
    }

    protected override void CreateViewControl(IDocumentView view) {
      if (view.Control == null) {
        base.CreateViewControl(view);

        if (view.Name == "Text") {
          loading = true;
          textEditor.Text = Sql;          
          loading = false;
        }
      }
    }

    /// <summary>
    /// Typing in the text view only flags the history as stale with the stub; copying the whole
    /// text on every keystroke is deferred until Sql, Prev or IsSqlEmpty needs it.
    /// </summary>
    protected override void OnUserTextChange() {
      if (activeView != null && activeView.Control == textEditor)
        undoManager.SetInitialText(stubText);
    }

    protected override bool CanShowData() {
      return !IsSqlEmpty;
    }

    /// <summary>
    /// Returns the prop descriptor that can retrieve the SqlType 
    /// </summary>
    /// <param name="parameter"></param>
    /// <returns></returns>
    private PropertyDescriptor GetSqlTypeProp(IDbDataParameter parameter) {
      PropertyDescriptorCollection props = TypeDescriptor.GetProperties(parameter);
      foreach (PropertyDescriptor propDesc in props) {
        // Picks the first enum property declared in the parameter's own provider assembly, taken
        // as its provider-specific type; null if none.
        if (propDesc.PropertyType.IsEnum && propDesc.PropertyType.Assembly == parameter.GetType().Assembly)
          return propDesc;
      }
      return null;
    }

    /// <summary>
    /// Stores the current statement and its parameters in the query history
    /// for new and virtual documents.
    /// </summary>
    private void SetModified(bool value) {
      // prevent stub request
      if (Window != null && (IsNew || this.Virtual) &&
        !sqlExecutor.IsFragmentaryExecute && undoManager.GetInitialText() != stubText)
        undoManager.UpdateState(value, SqlExecutor.Parameters);
    }

    // Undo/Redo logic

    /// <summary>
    /// Determines whether the textEditor of the current document
    /// is properly initialized and contains any data
    /// </summary>
    private bool IsSqlEmpty {
      get {
        // While the history holds the stub, its stored statement is out of date, so emptiness is
        // judged from the editor instead.
        if (undoManager.GetInitialText() == stubText)
          return textEditor.IsEmpty;
        
        return string.IsNullOrEmpty(undoManager.GetState().GetSqlStatement());
      }
    }
    
    #region [History] commands

    private void History() {
      HistoryAction action = QueryHistoryDialog.Show(ref undoManager);
      if (action == HistoryAction.Cancel)
        return;

      if (Window != null)
        Window.ActiveView = views["Text"];

      if (action == HistoryAction.Replace) {
        Text = undoManager.GetState().GetSqlStatement();

        if (undoManager.GetState().GetParameters() != null) {
          // Parameters are replaced with clones so later edits in the executor do not alter the
          // stored history entry.
          SqlExecutor.Parameters.Clear();
          for (int i = 0; i < undoManager.GetState().GetParameters().Count; i++)
            SqlExecutor.Parameters.Add(((ICloneable)undoManager.GetState().GetParameters()[i]).Clone());
        }
      }
      else
        Text = string.Format("{0} \n{1}", Text, undoManager.GetState().GetSqlStatement()); 

      textModifiedByUser = true;
      Window.Activate();
      Window.ActiveView = views["Text"];
    }

    private void History_Execute(ICommand command, ref CommandStatus status, object instance) {
      History();
    }
    
    private void History_Update(ICommand command, ref CommandStatus status, object instance) {
      // History is only available for new or virtual documents with at least one stored entry, and
      // never during a run.
      command.Enabled = SqlExecutor.IsDone && (IsNew || this.Virtual) && !undoManager.IsEmpty();
    }
    #endregion

    /// <summary>
    /// Open file from disk.
    /// </summary>
    /// <param name="moniker">Full name of the file.</param>
    public override void Load(string moniker) {
      fileName = moniker;
      name = Path.GetFileName(fileName);

      loading = true;
      try {
        int fileLength = FileUtils.GetFileLength(fileName);
        // Files over 1 MB offer running the script through the wizard instead of opening it;
        // choosing Execute aborts the load after the wizard runs.
        if (1024 * 1024 < fileLength) {
          if (ServiceManager.Messages.ShowCustomMessage(null,
            ProviderSR.FileOpenOrExecute, ServiceManager.Messages.DefaultCaption,
            new string[] { GlossaryRes.OpenButton, GlossaryRes.ExecuteButton }, 0) == 1) {
            IWizardFactory factory = (IWizardFactory)ServiceManager.GetService<IDatabaseProviderService>()[Provider].CreateObject("WizardFactory");
            Wizards.ExecuteScriptWizard wizard = (Wizards.ExecuteScriptWizard)factory.CreateWizard("ExecuteScriptWizard");
            if (ConnectionSupport != null) {
              wizard.ConnectionSupport = ConnectionSupport;
              wizard.ConnectionName = ConnectionSupport.DataConnection.Name;
              wizard.DatabaseName = ConnectionSupport.Database;
            }
            wizard.FileName = fileName;
            wizard.Execute();
            // Aborting keeps the large file from also being opened in the editor once the wizard
            // has executed it.
            throw new OperationAbortedException();
          }
        }

        // Doubling sizes the estimate for UTF-16 strings in memory; an empty file is counted as
        // one byte so the estimate is never zero.
        if (fileLength > 0)
          fileLength *= 2; // unicode
        else
          fileLength = 1;
        // Requests whole megabytes rounded up: a 3 MB file doubles to 6 MB and asks for 7; a 10 KB
        // file asks for 1.
        // Mono has no MemoryFailPoint (it throws NotImplementedException): the check is skipped there.
        MemoryFailPoint mfp = Type.GetType("Mono.Runtime") == null ? new MemoryFailPoint(fileLength / (1024 * 1024) + 1) : null;
        try {
          // initially set text to the text editor - 
          // in this case we don't need for parser to parse to text
          // it can cause exception of recursion call
          initialView = "Text";
          using (StreamReader streamReader = new StreamReader(fileName, encoding)) {
            string text = streamReader.ReadToEnd();
            if (!CanOpenText(text))
              throw new OperationAbortedException();

            Sql = text;
            // Dropping the local reference lets the possibly large file text be collected while
            // the view control is built.
            text = null;
          }

          CreateViewControl(views["Text"]);
        }
        finally {
          if (mfp != null)
            mfp.Dispose();
        }
      }
      catch (InsufficientMemoryException) {
        throw new MessageException(string.Format(CultureInfo.InvariantCulture, SR.FileSizeTooLarge, fileName));
      }

      // Reached only on success; abort and memory exceptions leave the document state and the
      // loading flag as they were.
      isNew = false;
      ReadOnly = File.Exists(fileName) && (File.GetAttributes(fileName) & FileAttributes.ReadOnly) != 0;
      SetModified(false);
      loading = false;
      Devart.Shell.ServiceManager.Documents.NotifyDocumentChanged(this, true);
    }

    public override void GetFormatList(IList formatList, ref int currentFormatIndex) {
      formatList.Clear();
      currentFormatIndex = 0;
      formatList.Add(DbStringsRes.SqlFileFilter);
    }

    /// <summary>
    /// Save file to the disk.
    /// </summary>
    /// <param name="targetFilePath">Full name of the file.</param>
    /// <param name="formatIndex">Index of the format List.</param>
    public override void Save(string targetFilePath, int formatIndex, bool saveCopy) {
      // A virtual document without a target path writes nothing but still updates the history
      // state.
      if (!virtualValue || !string.IsNullOrEmpty(targetFilePath)) {
        StreamWriter sw = null;
        try {
          sw = new StreamWriter(targetFilePath, false, encoding);
          sw.Write(Sql);
          sw.Flush();
        }
        finally {
          if (sw != null)
            sw.Close();
        }

        isNew = false;
        // A virtual document keeps its name and path even when saved to a file.
        if (targetFilePath != fileName && !virtualValue) {
          fileName = targetFilePath;
          name = Path.GetFileName(targetFilePath);
          if (!Modified && Window != null)
            Window.OnDocumentStateChanged();
        }

        if (!virtualValue)
          SetModified(false);
      }
      else
        SetModified(false);

      undoManager.OnPersist();
    }

    private static void ThrowInvalidSqlFileException(string documentFile, XmlTextReader xtr, string message) {
      throw new MessageException(string.Format(SR.InvalidSqlFileWithMessage, documentFile, xtr.LineNumber, message));
    }

    private static void ThrowInvalidSqlFileException(string documentFile, XmlTextReader xtr, string currentElement, string currentXmlNode) {
      throw new MessageException(string.Format(SR.InvalidSqlFile, documentFile, xtr.LineNumber, currentElement, currentXmlNode));
    }

    protected override void UpdateTextEditor(string text) {
      // During loading or the first open the editor text is set directly; otherwise the whole
      // range is replaced so the edit goes through the editor's replace path.
      if (loading || firstTextViewOpen)
        base.UpdateTextEditor(text);
      else
        textEditor.ReplaceText(Point.Empty, textEditor.OffsetToLineColumn(textEditor.TextLength), text);
    }

    private void sqlExecutor_Completed(object sender, AsyncOperationEventArgs e) {
      SetModified(true);
    }

    private void sqlExecutor_Canceled(object sender, AsyncOperationEventArgs e) {
      SetModified(true);
    }

    /// <summary>
    /// A failed run is recorded as unmodified, while completed and canceled runs mark the state
    /// modified.
    /// </summary>
    private void sqlExecutor_Failed(object sender, AsyncExceptionEventArgs e) {
      SetModified(false);
    }

    #region [Command Handlers] Commands

    private void RegisterCommands() {
      RegisterCommandHandlers(
        "StopExecution",
        "Document",
        new CommandHandler(StopExecution_Execute),
        new CommandHandler(StopExecution_Update)
      );

      RegisterCommandHandlers(
        "Parameters",
        "Document",
        new CommandHandler(Parameters_Execute),
        new CommandHandler(Execute_Update)
      );

      RegisterCommandHandlers(
        "RedirectDataToOutput",
        "Document",
        new CommandHandler(RedirectDataToOutput_Execute),
        new CommandHandler(RedirectDataToOutput_Update)
      );

      RegisterCommandHandlers(
        "Previous",
        "Document",
        new CommandHandler(Prev_Execute),
        new CommandHandler(Prev_Update)
        );
      RegisterCommandHandlers(
        "Next",
        "Document",
        new CommandHandler(Next_Execute),
        new CommandHandler(Next_Update)

      );

      RegisterCommandHandlers(
        "History",
        "Document",
        new CommandHandler(History_Execute),
        new CommandHandler(History_Update)
        );
    }

    private static SqlDocument CurrentInstance {
      get {
        return ServiceManager.Documents.ActiveDocument as SqlDocument;
      }
    }

    protected override void Execute_Update(ICommand command, ref CommandStatus status, object instance) {
      base.Execute_Update(command, ref status, instance);
    }

    private void StopExecution_Execute(ICommand command, ref CommandStatus status, object instance) {
      SqlExecutor.Cancel();
    }

    private void StopExecution_Update(ICommand command, ref CommandStatus status, object instance) {
      command.Enabled = !SqlExecutor.IsDone && (!ServiceManager.IsServiceLoaded(typeof(IDebuggerService)) ||
        !ServiceManager.Debugger.IsDocumentDebugging(Moniker));
    }

    private void Parameters_Execute(ICommand command, ref CommandStatus status, object instance) {
      IDbConnection connection = null;
      try {
        // The connection is locked for the editor's lifetime and released in finally; if locking
        // throws, nothing is unlocked.
        connection = ConnectionSupport.LockIDbConnection();
        SqlExecutor.Sql = Sql;
        ParametersControl parametersEditorControl = (ParametersControl)ConnectionSupport.Factory.CreateObject("ParametersEditor");
        parametersEditorControl.EditableCollection = true;
        parametersEditorControl.Connection = connection;
        ParametersForm form = new ParametersForm(SqlExecutor.Parameters, parametersEditorControl);
        if (form.ShowDialog(ServiceManager.MainWindow) == DialogResult.OK && parametersEditorControl.Modified)
          SetModified(true);
      }
      catch (Exception e) {
        ServiceManager.Messages.ShowError(null, e);
      }
      finally {
        if (ConnectionSupport != null && connection != null)
          ConnectionSupport.UnlockIDbConnection(connection);
      }
    }

    private void RedirectDataToOutput_Execute(ICommand command, ref CommandStatus status, object instance) {
      // The toggle has no effect until the executor has been created.
      if (sqlExecutor != null)
        textMode = !textMode;
    }

    private void RedirectDataToOutput_Update(ICommand command, ref CommandStatus status, object instance) {
      command.Enabled = true;
      command.Checked = textMode;
    }

    private void Prev_Execute(ICommand command, ref CommandStatus status, object instance) {
      // Syncs unsaved typed text into the history before stepping back so it is not lost.
      if (undoManager.GetInitialText() == stubText)
        undoManager.SetInitialText(textEditor.Text);
      if (undoManager.CanGetPrevValue()) {
        Text = undoManager.GetPrevValue().GetSqlStatement();

        if (undoManager.GetState().GetParameters() != null) {
          SqlExecutor.Parameters.Clear();
          for (int i = 0; i < undoManager.GetState().GetParameters().Count; i++)
            SqlExecutor.Parameters.Add(((ICloneable)undoManager.GetState().GetParameters()[i]).Clone());
        }

        textModifiedByUser = true;
        Window.Activate();
        Window.ActiveView = views["Text"];
      }
    }

    private void Prev_Update(ICommand command, ref CommandStatus status, object instance) {
      command.Enabled = textEditor != null && SqlExecutor.IsDone &&
      (IsNew || this.Virtual) &&
      undoManager.CanGetPrevValue();
    }

    private void Next_Execute(ICommand command, ref CommandStatus status, object instance) {
      if (undoManager.CanGetNextValue()) {
        Text = undoManager.GetNextValue().GetSqlStatement();

        if (undoManager.GetState().GetParameters() != null) {
          SqlExecutor.Parameters.Clear();
          for (int i = 0; i < undoManager.GetState().GetParameters().Count; i++)
            SqlExecutor.Parameters.Add(((ICloneable)undoManager.GetState().GetParameters()[i]).Clone());
        }

        textModifiedByUser = true;
        Window.Activate();
        Window.ActiveView = views["Text"];
      }
    }

    private void Next_Update(ICommand command, ref CommandStatus status, object instance) {
      command.Enabled = textEditor != null && SqlExecutor.IsDone && (IsNew || this.Virtual) &&
        undoManager.CanGetNextValue();
    }
    #endregion

    #region IPersistFileFormat Members

    string IPersistFileFormat.FileName {
      get {
        return FileName;
      }
      set {
        FileName = value;
      }
    }

    #endregion
  }
}
