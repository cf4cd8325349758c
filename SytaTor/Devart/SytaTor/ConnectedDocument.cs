using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Devart.Common;
using Devart.Shell;
using Devart.Shell.Utils;
using OperationAbortedException = Devart.Shell.OperationAbortedException;

namespace Devart.SytaTor
{
  /// <summary>
  /// Implementation of an IDocument interface for connected documents.
  /// </summary>
  /// <remarks>
  ///  This object implements an IDocument interface and all of its methods,
  /// and declares IConnectable, IDebugDocument, IErrorProvider, and
  /// ICommandTarget interfaces. 
  /// </remarks>
  /// <seealso cref="IDocument">The IDocument interface</seealso>
  /// <seealso cref="Devart.Shell.IConnectable">IConnectable</seealso>
  /// <seealso cref="IErrorProvider">IErrorProvider</seealso>
  /// <seealso cref="IDebugDocument">IDebugDocument</seealso>
  public abstract class ConnectedDocument : Document, IConnectable, IDebugDocument, IErrorProvider, ICommandTarget
  { 
    #region Fields
    /// <summary>The factory that creates provider-specific objects.</summary>
    protected IDatabaseProviderObjectFactory factory;
    /// <summary>The text editor of the Text view.</summary>
    protected ICodeEditor textEditor;
    /// <summary>Indicates whether the text was modified by the user.</summary>
    protected bool textModifiedByUser;
    /// <summary>Indicates whether the text is being loaded.</summary>
    protected bool loading;
    /// <summary>Indicates whether error markers must be created after the text is loaded.</summary>
    protected bool createErrorMarkers;
    /// <summary>The object that executes SQL code.</summary>
    protected SqlExecutor sqlExecutor;
    private bool inShowData;
    private bool dataViewNeedsUpdate;
    /// <summary>Indicates whether the Text view has been opened for the first time.</summary>
    protected bool firstTextViewOpen;
    /// <summary>Indicates whether the document is in text mode.</summary>
    protected bool textMode;
    #endregion

    #region Abstract Members
    /// <summary>Starts execution of the document.</summary>
    public abstract void StartExecution();

    /// <summary>Gets a value indicating whether the document can show data.</summary>
    protected abstract bool CanShowData();
    #endregion

    #region Constructors And Destructor
    /// <summary>
    /// Creates a new instance of the <see cref="ConnectedDocument"/> class.
    /// </summary>
    protected ConnectedDocument(IDatabaseProviderObjectFactory factory, IHierarchy hierarchy, INode item, string initialView)
      : base(hierarchy, item, initialView)
    {
      // The helper must exist before the handlers are registered just below.
      this.commandTargetHelper = new CommandTargetHelper();
      this.factory = factory;

      RegisterCommandHandlers("ExecuteSelection", "Document", new CommandHandler(ExecuteSelection_Invoke), new CommandHandler(ExecuteSelection_Update));
      RegisterCommandHandlers("ExecuteCurrent", "Document", new CommandHandler(ExecuteCurrent_Invoke), new CommandHandler(ExecuteCurrent_Update));
      RegisterCommandHandlers("Execute", "Document", new CommandHandler(Execute), new CommandHandler(Execute_Update));
    }

    private CommandTargetHelper commandTargetHelper;

    /// <summary>
    /// Releases the resources used by the <see cref="ConnectedDocument"/> object.
    /// </summary>
    protected override void Dispose(bool disposing) 
    {
      if (disposing)
      {
        // Handlers attached to the editor and the data view are detached before the base dispose.
        // The executor is disposed here because this document creates and owns it.
        ICodeEditor editor = this.textEditor;
        if (editor != null && editor.Source != null)
        {
          editor.Source.Parsed -= new EventHandler(ConnectExitProc);
        }

        IDocumentView dataView = this.views["Data"];
        if (dataView != null && dataView.Control != null)
        {
          dataView.Control.Enter -= new EventHandler(Control_Enter);
        }

        if (this.sqlExecutor != null)
          this.sqlExecutor.Dispose();
      }

      base.Dispose(disposing);
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the text of the text editor view.
    /// </summary>
    /// <value> The text in the text editor. The default value is empty string.
    /// </value>
    public virtual string Text
    {
      get
      {
        if (this.textEditor != null)
        { return this.textEditor.Text; }
        else
        { return string.Empty; }
      }
      set
      {
        // While loading is set, Text_TextChanged ignores editor changes. Loading text therefore
        // does not mark the document modified or count as a user edit. The finally block clears
        // the flag even if the editor was never created.
        this.loading = true;
        try
        {
          ValidateTextEditor();
          UpdateTextEditor(value);

          // Errors reported before the editor had text are marked only now, because line and
          // column checks need the loaded lines. The flag is reset so the markers are not created
          // twice.
          if (this.createErrorMarkers)
          {
            for (int i = 0; i < ServiceManager.ErrorList.Count; i++)
            {
              IError error = ServiceManager.ErrorList[i];
              CreateErrorMarker(error);
            }
            this.createErrorMarkers = false;
          }

          // Reset after the load, since the text now matches what was loaded rather than user
          // input.
          this.textModifiedByUser = false;
        }
        finally
        {
          this.loading = false;
        }
      }
    }

    /// <summary>
    /// Gets the Text's UndoManager.
    /// </summary> 
    /// <value> The <see cref="IUndoManager"/>. The default value is <see langword="null"/>. </value>
    public override object UndoManager
    {
      get
      {
        // The editor's undo manager is used only while the Text view is active. This assumes
        // textEditor exists whenever a view named Text is active.
        if (Window != null && Window.ActiveView != null && Window.ActiveView.Name == "Text")
        {
          return this.textEditor.UndoManager;
        }
        return base.UndoManager;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the document is modified
    /// by the user since its creating or since the last save operation.
    /// </summary>
    /// <value>A Boolean that is <see langword="true"/> if the document is modified or
    /// <see langword="false"/> otherwise.</value>
    /// <seealso cref="SetModified(bool)">SetModified</seealso>
    public override bool Modified
    {
      get 
      {
        bool result = base.Modified;
        // A read-only editor's modified flag is ignored, matching SetModified, which never writes
        // it.
        if (!result && this.textEditor != null && !this.textEditor.ReadOnly)
          result = this.textEditor.Modified;
        return result; 
      }
    }
    #endregion

    #region Document Overrides
    /// <summary>
    /// Performs an operation when a window shows a document.
    /// </summary>
    /// <remarks>The method is called every time when the tab with the document has been
    /// selected or a new window with the document has been opened.</remarks>
    public override void OnActivate()
    {
      // Runs only while the shared firstActivate flag is set and the factory provides product
      // info. In that case the base activation is skipped for this call. The flag is cleared
      // before the check, so it happens at most once across documents.
      if (Document.firstActivate && this.factory != null)
      {
        IProductInfo pi = this.factory.CreateObject("ProductInfo") as IProductInfo;
        if (pi != null)
        {
          Document.firstActivate = false;
          pi.CheckTrial(10);
          return;
        }
      }
      base.OnActivate();
    }

    /// <summary>
    /// Performs an operation when a document is closed.
    /// In other words, this method invalidates all markers of the text editor and
    /// removes all error list items, created by this document.
    /// </summary>
    /// <remarks> Call the inherited <see cref="OnClose"/> method first when making changes to
    /// this method. </remarks>
    public override void OnClose()
    {
      base.OnClose();

      if (this.sqlExecutor != null)
      {
        // If a run is still going, it is cancelled, unless the debugger is currently debugging
        // this document. Navigation and the moniker are then cleared so that late errors from the
        // cancelled run do not reopen or target the closed document.
        if (!this.sqlExecutor.IsDone)
        {
          //if you close document when specified breakpoint executes
          if (!ServiceManager.IsServiceLoaded(typeof(IDebuggerService)) ||
               !ServiceManager.Debugger.IsDocumentDebugging(this.Moniker))
          {
            this.sqlExecutor.Cancel();
            this.sqlExecutor.NavigateToError = false;
            this.sqlExecutor.Moniker = string.Empty;
          }
        }
        else
        {
          // A finished run only has its internal errors removed.
          this.sqlExecutor.RemoveInternalErrors();
        }

        // Detached in both cases, so errors reported afterwards are not routed to this closed
        // document.
        this.sqlExecutor.ErrorProvider = null;
      }

      // Invalidate markers
      if (this.textEditor != null)
      {
        // Markers are only invalidated here, not deleted. OnRemoveError skips invalid markers, so
        // removing errors from the list afterwards does not touch the closed editor.
        for (int i = this.textEditor.Markers.Count - 1; i >= 0; i--)
        {
          this.textEditor.Markers[i].IsValid = false;
        }

      }

      if (ServiceManager.IsServiceLoaded(typeof(IErrorListService)))
      {
        // Clear errors in error list
        ServiceManager.ErrorList.RemoveErrors(this);
      }
    }

    /// <summary>
    /// Performs an operation when a document is closing.
    /// </summary>
    /// <remarks> Call the inherited <see cref="OnClosing(ref SaveOptions)"/> method first when making
    /// changes to this method. </remarks>
    public override void OnClosing(ref SaveOptions saveOptions)
    {
      base.OnClosing(ref saveOptions);

      // Inside this IDE type, no confirmation is asked. Elsewhere, closing during a run that is
      // not being debugged needs the user's consent. Throwing OperationAbortedException cancels
      // the close.
      if (ServiceManager.Shell.IdeType != IdeType.ManagementStudio)
      {
        if (this.sqlExecutor != null && !this.sqlExecutor.IsDone)
        {
          if (!ServiceManager.IsServiceLoaded<IDebuggerService>() || !ServiceManager.Debugger.IsDocumentDebugging(this.Moniker))
          {
            if (!ServiceManager.Messages.AskQuestion(null, SR.SqlDocument_CloseExecuting))
            {
              throw new OperationAbortedException();
            }
          }
        }
      }
    }
    #endregion

    #region Error Markers
    ///<summary>Creates an error item in the Error List window for a specific text editor</summary>
    /// <param name="error">Error object</param>
    public virtual void CreateErrorMarker(IError error)
    {
      CreateErrorMarker(error, this.textEditor);
    }

    ///<summary>Creates an error item in the Error List window for a specific text editor</summary>
    /// <param name="userError">Error object</param>
    /// <param name="textEditor">Text editor to create a marker in</param>
    protected void CreateErrorMarker(IError userError, ITextEditor textEditor)
    {
      // Takes ownership only of unowned errors whose moniker matches exactly, so NavigateToError
      // and OnRemoveError are routed back to this document.
      if (userError.ErrorProvider == null && userError.Moniker == this.Moniker)
      {
        userError.ErrorProvider = this;
      }
      // Task list items, lines outside 1..LinesCount, non-positive columns and errors from other
      // monikers get no marker. userError.Tag is then left unchanged.
      if (userError.Category == ErrorCategory.TaskList || userError.Line <= 0 || userError.Line > textEditor.LinesCount || userError.Column <= 0 ||
          !DocumentUtils.CompareMonikers(userError.Moniker, Moniker))
      {
        return;
      }
      List<ITextMarker> markers = new List<ITextMarker>();
      ITextMarker marker = null;
      // With no span, the marker's extent is worked out from the identifier found at the error
      // column. If the column is past the end of the line, the search starts at column 0 and the
      // marker is moved to where the identifier begins.
      if (userError.Span.IsEmpty)
      {
        string str = textEditor.GetLine(userError.Line - 1);
        // Column is one-based. A column beyond the line length falls back to the start of the line
        // instead of making Substring throw.
        int start = userError.Column > str.Length ? 0 : (userError.Column - 1);
        IdentifierInfo info = new IdentifierInfo(str.Substring(start), IdentifierSyntax.Sql);
        Identifier literalID = info.GetIdentifier();
        // The marker is moved to the identifier's start only when the search began at column 0. An
        // offset found after a nonzero start is relative to the substring, so it is not applied.
        if (start == 0 && start < literalID.Start)
          start = literalID.Start;
        marker = textEditor.Markers.Add(
          userError.Category == ErrorCategory.Message ? TextMarkerType.ErrorMessage : TextMarkerType.Error,
          new TextSpan(start, userError.Line - 1, start + literalID.Length,
          userError.Line - 1));
        if (marker != null) 
          markers.Add(marker);
      }
      else
      {
        TextMarkerType type = TextMarkerType.TaskListLocation;
        if (userError.Category == ErrorCategory.Message)
          type = TextMarkerType.ErrorMessage;
        else if (userError.Category == ErrorCategory.Error)
          type = TextMarkerType.Error;

        Point loc;
        Size sz;
        // Align edit markers backwards one character
        TextSpan span = userError.Span.Move(-1, -1);
        if (span.Size.Height == 0)
        {
          marker = textEditor.Markers.Add(type, span);
          if (marker != null)
            markers.Add(marker);
        }
        else
        {
          // A span over several lines is split into one marker per line, so the loop runs Height +
          // 1 times. The first line runs from the span's left column to the end of that line. The
          // middle lines cover their whole text. The last line runs from column 0 to Left + Width.
          // For example, a span with Left 4, Width 2 and Height 2 marks the first line from column
          // 4, the whole second line, and the third line up to column 6.
          for (int i = 0; i <= span.Size.Height; i++)
          {
            if (i == 0)
            {
              loc = new Point(span.Left, span.Top);
              sz = new Size(textEditor.GetLine(span.Top).Length - span.Left, 0);
            }
            else if (i == span.Size.Height)
            {
              loc = new Point(0, span.Top + i);
              sz = new Size(span.Left + span.Size.Width, 0);
            }
            else
            {
              loc = new Point(0, span.Top + i);
              sz = new Size(textEditor.GetLine(span.Top + i).Length, 0);
            }

            marker = textEditor.Markers.Add(type, new TextSpan(
              loc.X, loc.Y, loc.X + sz.Width, loc.Y + sz.Height));
            if (marker != null)
              markers.Add(marker);
          }
        }
      }

      foreach (ITextMarker m in markers)
      {
        m.ToolTip = userError.Description;
      }

      // The marker list is stored in the error's Tag. OnRemoveError reads it back to delete these
      // markers when the error is removed.
      userError.Tag = markers;
    }
    #endregion
    #region Sql Executing
    /// <summary>
    /// Gets a <see cref="SqlExecutor"/> object.
    /// </summary>
    /// <value>
    /// Retrieves the object that executes the SQL Code as an asynchronous operation.
    /// </value>
    public virtual SqlExecutor SqlExecutor
    {
      get
      {
        if (this.sqlExecutor == null)
        {
          // Created lazily on first access, and owned and disposed by this document. The ShowData
          // and Done handlers are attached only once, at creation.
          this.sqlExecutor = (SqlExecutor)this.factory.CreateObject("SqlExecutor");
          this.sqlExecutor.Name = this.Name;
          this.sqlExecutor.Moniker = this.Moniker;
          this.sqlExecutor.ConnectionSupport = this.ConnectionSupport;
          this.sqlExecutor.ErrorProvider = this;
          this.sqlExecutor.ShowData += new EventHandler<ShowDataEventArgs>(this.ShowData);
          this.sqlExecutor.Done += new EventHandler<AsyncOperationEventArgs>(Executer_Done);
        }
        return this.sqlExecutor;
      }
    }

    /// <summary>
    /// Gets a possibility of starting execution.
    /// </summary>
    /// <returns></returns>
    public virtual bool CanExecute()
    {
      // Base documents never execute. Derived documents override this to enable the Execute
      // command.
      return false;
    }
    #endregion

    #region Views
    /// <summary>Creates a control for the document's view.</summary>
    /// <param name="view">Document's view for which to create control</param>
    protected virtual void CreateViewControl(IDocumentView view)
    {
      if (view.Control == null)
      {
        if (view.Name == "Text")
        {
          this.textEditor = (ICodeEditor)ServiceManager.TextEditors.CreateEditor(TextEditorType.Sql);
          this.textEditor.SetProperty("Inplaced", false);
          ((Control)this.textEditor).Enter += new EventHandler(this.Control_Enter);
          this.textEditor.TextChanged += new TextChangedEventHandler(this.Text_TextChanged);

          ((DocumentView)view).Control = (Control)this.textEditor;
          this.textEditor.Document = this;
          bool parsingWithConnection = false;
          ICodeEditor editor = this.textEditor;
          if (editor != null)
          {
            // Each Text view gets its own parsing source, bound to the current connection when
            // there is one. Later connection changes are pushed through the ConnectionSupport
            // setter.
            IDbSource source = (IDbSource)(this.factory.CreateObject("LanguageService") as ILanguageService).CreateSource();
            editor.Source = source;
            editor.Source.Document = this;
            source.ErrorProvider = this;
            if (!parsingWithConnection && this.ConnectionSupport != null)
            {
              source.Repository.Connection = this.ConnectionSupport.DataConnection;
            }
          }
        }
        else if (view.Name == "Data")
        {
          IDataView dataView = ServiceManager.GetService<IDataViewService>().CreateDataView();
          dataView.CurrentDocument = this;
          ((Control)dataView).Enter += new EventHandler(this.Control_Enter);
          dataView.ConnectionSupport = this.ConnectionSupport;
          dataView.SqlExecutor = this.SqlExecutor;
          ((DocumentView)view).Control = (Control)dataView;
        }
      }
      // Runs on every call, whether or not a control was just created.
      view.Visible = true;
    }

    /// <summary>Sets a text editor's text.</summary>
    /// <param name="text">Text to be set in editor</param>
    protected virtual void UpdateTextEditor(string text)
    {
      this.textEditor.Text = text;
    }

    /// <summary>
    /// Allows the document to react to view changings.
    /// </summary>
    /// <param name="view">The view to open.</param>
    /// <remarks>Creates an edit control if necessary.</remarks>
    public override void OpenView(IDocumentView view)
    {
      if (view.Control == null)
      {
        CreateViewControl(view);
        // firstTextViewOpen and dataViewNeedsUpdate are set only the first time a view's control
        // is created, not on later activations.
        if (view.Control == this.textEditor)
          this.firstTextViewOpen = true;
        if (view.Name == "Data")
          this.dataViewNeedsUpdate = true;
      }
      base.OpenView(view);

      if (view.Name == "Data")
      {
        // Opening the Data view re-runs the document only when a Text or Design view is already
        // visible. The run is also skipped while ShowData is itself opening this view, so opening
        // the view from the results handler does not start a new execution.
        if (this.views["Text"].Visible || this.views["Design"] != null && this.views["Design"].Visible)
        {
          if (CanShowData() && !this.inShowData)
          {
            bool oldTextMode = this.textMode;
            // StartExecution runs with text mode switched off. The previous mode is restored in
            // the finally block even if the start throws.
            this.textMode = false;
            try
            {
              // Starts only with a connection and when no run is in progress. dataViewNeedsUpdate
              // is cleared in either case, since the view has now been shown with current state.
              if (this.ue != null && this.SqlExecutor.IsDone)
                this.StartExecution();
              this.dataViewNeedsUpdate = false;
            }
            finally
            {
              this.textMode = oldTextMode;
            }
          }
        }
      }
    }
    /// <summary>
    /// Initializes the pagination options of the SQL executor.
    /// </summary>
    /// <remarks>
    /// The pagination options are taken from the document's data view, from the default data window
    /// when the output is redirected to it, or from the default data editor options.
    /// PageLength set to 0 disables pagination.
    /// </remarks>
    protected void GetPaginalOptions()
  {
    // Pagination is reset first, so PageLength stays 0 (paging off) whenever no source below
    // enables paging mode.
    this.SqlExecutor.PageLength = 0;
    this.SqlExecutor.PageOffset = 0;

    IDataView documentDataView = this.views["Data"].Control as IDataView;
    // The document's own data view is used only once it has been shown with current data. A view
    // that still needs an update does not enter the later branches either, because
    // documentDataView is not null there, so paging stays off.
    if ((documentDataView != null) && !this.dataViewNeedsUpdate)
    {
      if (documentDataView.PaginalMode)
      {
        this.SqlExecutor.PageLength = documentDataView.PageLength;
        return;
      }
    }
    else if (((bool)ServiceManager.Options.GetValue("DataEditor", "RedirectToDataWindow")) && (documentDataView == null))
    {
      if (ServiceManager.GetService<IDataViewService>().DefaultDataView.PaginalMode)
      {
        this.SqlExecutor.PageLength = ServiceManager.GetService<IDataViewService>().DefaultDataView.PageLength;
        return;
      }
    }
    else if ((bool)ServiceManager.Options.GetValue("DataEditor", "DefaultPaginalMode"))
    {
      this.SqlExecutor.PageLength = (int)ServiceManager.Options.GetValue("DataEditor", "DefaultPageLength");
      return;
    }
    }
    #endregion
    #region DbOutput
    /// <summary>
    /// Gets the document's DataSet with the results of executed query.
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Event arguments with DataSet</param>
    public void ShowData(object sender, ShowDataEventArgs e)
    {
      try
      {
        // inShowData suppresses the re-execution in OpenView while this handler opens the Data
        // view. The finally block clears it even if showing the data fails.
        this.inShowData = true;

        // Results go to the shared data window only when the document's Data view is absent or
        // hidden, the document did not open in the Data view, and the redirect option is on. If
        // OutputToDataWindow returns false, the results are shown in this document instead.
        bool showInDataView = (this.views["Data"] == null || !this.views["Data"].Visible) &&
          (this.initialView != "Data") && (bool)ServiceManager.Options.GetValue("DataEditor", "RedirectToDataWindow");

        if (showInDataView)
          showInDataView = DocumentUtils.OutputToDataWindow(e.DataSet, this.ue);

        if (!showInDataView)
        {
          OpenView(views["Data"]);
          if (Window != null)
            Window.ActiveView = views["Data"];

          IDataView dataView = views["Data"].Control as IDataView;
          dataView.ConnectionSupport = ConnectionSupport;
          dataView.ViewData(e.DataSet);
        }
      }
      finally
      {
        this.inShowData = false;
      }
    }
    #endregion

    #region Document's Data
    /// <summary>
    /// Sets a value indicating whether the document is modified
    /// by the user since its creating or since the last save operation.
    /// </summary>
    /// <param name="modified">New value of the <see cref="Modified"/> property.</param>
    public override void SetModified(bool modified)
    {
      if (this.textEditor != null && !this.textEditor.ReadOnly)
        this.textEditor.Modified = modified;
      base.SetModified(modified);
    }
    #endregion
    #region Misc
    /// <summary>
    /// Called when text is modified by the user.
    /// </summary>
    protected virtual void OnUserTextChange()
    {
    }
    #endregion
     #region Event handlers
    private void ValidateTextEditor()
    {
      if (this.textEditor == null)
        throw new InvalidOperationException("Text editor is not created.");
    }

    private void Control_Enter(object sender, EventArgs e)
    {
      if (Window != null)
        Window.SelectedObject = null;
    }

    private void Text_TextChanged(ITextEditor editor, TextChangedEventArgs e)
    {
      // Only edits made outside a load count as user changes.
      if (!this.loading)
      {
        SetModified(editor.Modified);

        this.textModifiedByUser = true;
        OnUserTextChange();
      }
    }


    private void Executer_Done(object sender, AsyncOperationEventArgs e)
    {
      // Only outside the standalone IDE is the window told that the document state changed when a
      // run finishes.
      if (ServiceManager.Shell.IdeType != IdeType.Standalone && Window != null)
        Window.OnDocumentStateChanged();
    }

    private void ConnectExitProc(object sender, EventArgs e)
    {
      IProject project = this.Hierarchy as IProject;
      if (project != null && Item != null)
        project.UpdateNodeStatus(Item);
    }//ConnectExitProc
    #endregion
    #region IConnectable Implementation

    /// <summary>
    /// Gets a value indicating whether the user can choose a data connection for this document.
    /// </summary>
    public virtual bool AllowChangeConnection
    {
      get { return false; }
    }

    private IDataConnectionSupport ue;
    
    /// <summary>Gets or sets a connect on activate value.</summary>
    /// <value><see langword="true"/> if a connection to the database is required every time the dockument is activated,  
    /// otherwise, <see langword="false"/>.</value>
    public bool ConnectOnActivate //IConnectable Member
    {
      get { return false; }
      set { }
    }

    private string databaseName;

    /// <summary>Gets or sets the database the document works in; by default its connection's.</summary>
    public string DatabaseName //IConnectable Member
    {
      get { return this.databaseName ?? (this.ue == null ? string.Empty : this.ue.Database); }
      set { this.databaseName = value; }
    }

    /// <summary>
    /// Gets or sets an IDataConnectionSupport instance, which provides a document with a database connection.
    /// </summary>
    public virtual IDataConnectionSupport ConnectionSupport //IConnectable Member
    {
      get { return this.ue; }
      set
      {
        this.ue = value;
        // If the editor already exists, the new connection (or null) is passed to its parser and
        // the text is parsed again. If it does not exist yet, CreateViewControl picks up the
        // connection later.
        if (this.textEditor != null)
        {
          IDbSource source = (IDbSource)this.textEditor.Source;
          source.Repository.Connection =
            value == null ? null : this.ue.DataConnection;
          source.Parse(ParseRequest.ParseWithoutBuild);
        }
      }
    }

    /// <summary>Gets a unique GUID of the connection provider.</summary>
    /// <remarks>A provider can be a data access provider, <b>sytaTor</b> IDE component
    /// or an add-in.</remarks>
    /// <value>Connection provider which a connection was created by.</value>
    public Guid Provider //IConnectable Member
    {
      get { return this.factory.Guid; }
    }

    /// <summary>Notifies the document that a connection is changing or about to be changed.</summary>
    /// <param name="deleting">Indicates whether the client is deleting the connection at this time
    /// or it will notify about deleting later.</param>
    public void OnConnectionChanging(bool deleting)  
    {
    }

    /// <summary>Called when the document is closing.</summary>
    public void OnClosing() //IConnectable Member
    {
    }
    #endregion
    #region IDebugDocument Members
    /// <summary>
    /// Gets a value indicating whether a document can support the mode in the Debug.
    /// </summary>
    /// <value><see langword="true"/> if the document is debuggable, otherwise, <see langword="false"/>.</value>
    /// <remarks>The method should return the True value if a connection exists and the document is not empty.</remarks>
    public virtual bool CanLaunchDebug
    {
      get
      {
        ICodeEditor textEdit = this.textEditor;
        // Debugging needs a connection, a text editor with a source, and a language id other than
        // Guid.Empty for the point (-1, -1).
        return this.ue != null && textEdit != null && textEdit.Source != null &&
          textEdit.Source.GetLanguageId(new Point(-1, -1)) != Guid.Empty;
      }
    }

    /// <summary>
    /// Gets a possibility of starting the Debug.
    /// </summary>
    /// <value><see langword="true"/> if the document can debug, otherwise, <see langword="false"/>.</value>
    public virtual bool Debuggable
    {
      get { return false; }
    }
    #endregion

    #region IErrorProvider Members
    /// <summary>
    /// Adds an error item to the Error List window and creates a marker for the error in the editor.
    /// </summary>
    /// <param name="category">
    /// Category of the error.
    /// </param>
    /// <param name="description">
    /// Text of the error.
    /// </param>
    /// <param name="moniker">
    /// Moniker for which to create the error item.
    /// </param>
    /// <param name="span">
    /// <see cref="TextSpan"/> of the error item.
    /// </param>
    /// <returns>
    /// A <see cref="IError"/> object of the new error item.
    /// </returns>
    public IError AddError(ErrorCategory category, string description, string moniker, TextSpan span)
    {
      Error de = new Error(this, category, description, moniker, span);
      ServiceManager.ErrorList.Add(de);

      // A marker is created directly only for this document's errors with a positive line and
      // column. For another moniker, the target document is used only if it is already open.
      if (this.textEditor != null && de.Line > 0 && de.Column > 0 && moniker == Moniker)
      { // Create sql marker
        CreateErrorMarker(de);
      }
      else
      {
        if (moniker != Moniker)
        {
          if (ServiceManager.Documents.FindDocument(moniker) != null)
          {
            // Obtains the already open document by its moniker through CreateDocument. The cast
            // assumes that document is a ConnectedDocument.
            ConnectedDocument doc = (ConnectedDocument)ServiceManager.Documents.CreateDocument(de.Moniker, "Text", Provider, false, null, null);
            doc.CreateErrorMarker(de);
          }
        }
      }

      return de;
    }

    /// <summary>
    /// Navigates to an error position. If required, opens another document containing the error.
    /// </summary>
    /// <param name="error">
    /// The <see cref="IError"/> object, describing the error, to navigate to.</param>
    public virtual void NavigateToError(IError error)
    {
      // An error in this document switches to the Text view and brings its window forward.
      // Otherwise the owning document is opened and handles the navigation itself. If no window
      // can be opened, a MessageException is raised.
      if (DocumentUtils.CompareMonikers(this.Moniker, error.Moniker))
      {
        IDocumentView textView = views["Text"];
        if (Window.ActiveView != textView)
          Window.ActiveView = textView;
        if (ServiceManager.Windows.ActiveWindow != Window)
          Window.Activate();

        // Moves the span to zero-based positions as in CreateErrorMarker. The caret is placed at
        // the end of the span and the span is selected.
        Rectangle spanRect = error.Span.Move(-1, -1).ToRect();
        this.textEditor.CaretPosition = new Point(spanRect.Right, spanRect.Bottom);
        this.textEditor.Selection = spanRect;
      }
      else
      {
        IDocumentWindow docWindow = ServiceManager.UIShell.OpenEditor(
          error.Moniker, "Text", Provider, null, null);

        if (docWindow == null)
          throw new MessageException(SR.ErrorNavigationFailedExists);

        docWindow.Activate();
        ((IErrorProvider)docWindow.Document).NavigateToError(error);
      }
    }

    /// <summary>
    /// The method is called when an error is deleting. 
    /// </summary>
    /// <param name="error">
    /// The <see cref="IError"/> object, describing the error, to remove.</param>
    public void OnRemoveError(IError error)
    {
      if (this.textEditor != null)
      {
        // Remove the tag set at client side for error object
        IList<ITextMarker> markers = error.Tag as IList<ITextMarker>;
        if (markers != null)
        {

          foreach (ITextMarker marker in markers)
          {
            // Markers already deleted or invalidated, for example on close, are skipped.
            if (marker != null && marker.IsValid)
              marker.Delete();
          }
        }
      }
    }
    #endregion

    #region ICommandTarget
    /// <summary>
    /// Registers a handlers of invoking of the command.
    /// </summary>
    /// <param name="commandName">The command name for which the handlers should be registered.</param>
    /// <param name="commandGroup">The command group to which the specified command belongs.</param>
    /// <param name="invoke">The invoke command handler.</param>
    /// <param name="update">The update command handler.</param>
    public void RegisterCommandHandlers(string commandName, string commandGroup, 
      CommandHandler invoke, CommandHandler update)
    {
      this.commandTargetHelper.RegisterCommandHandlers(commandName, commandGroup, invoke, update);
    }

    /// <summary>
    /// Updates the command status of the specified command.
    /// </summary>
    /// <param name="command">A command to update.</param>
    /// <param name="instance"></param>
    /// <returns>The command status to update.</returns>
    public CommandStatus UpdateCommand(ICommand command, object instance)
    {
      return this.commandTargetHelper.UpdateCommand(command, instance);
    }

    /// <summary>
    /// Invokes specified command.
    /// </summary>
    /// <param name="command">A command to invoke.</param>
    /// <param name="instance"></param>
    /// <returns>The result of the operation invoke.</returns>
    public CommandStatus InvokeCommand(ICommand command, object instance)
    {
      return this.commandTargetHelper.InvokeCommand(command, instance);
    }
    #endregion
    #region ExecuteSelection_Invoke(), ExecuteCurrent_Invoke(), ExecuteXXX_UpDate()
    /// <summary>
    /// Updates the status of the command that executes the selected SQL code.
    /// </summary>
    /// <param name="command">A command to update.</param>
    /// <param name="status">The status of the command.</param>
    /// <param name="instance"></param>
    public static void ExecuteSelection_Update(ICommand command, ref CommandStatus status, object instance)
    {
      ICodeEditor textEditor = ServiceManager.TextEditors.ActiveEditor as ICodeEditor;
      bool updateStatus = false;
      bool visibleStatus = false;
      if (textEditor != null)
      {
        // Visible only when the selection has more than whitespace and the editor has a source.
        // Enabled also requires a connection and CanExecuteSelection for SQL documents. For other
        // editors it is always enabled, and running the text opens a new SQL document.
        visibleStatus = !IsDebugExpressionEditor(textEditor) &&
          textEditor.SelectedText.Trim("\t\r\n ".ToCharArray()) != string.Empty && textEditor.Source != null;
        if (visibleStatus)
        {
          SqlDocument doc = textEditor.Document as SqlDocument;
          if (doc != null)
          {
            updateStatus = doc.ConnectionSupport != null && doc.CanExecuteSelection();
          }
          else
            updateStatus = true;
        }
      }

      command.Enabled = updateStatus;
      command.Visible = visibleStatus;
    }

    /// <summary>
    /// Executes SQL code from a text editor.
    /// </summary>
    /// <param name="command">A command to invoke.</param>
    /// <param name="status">The status of the command.</param>
    /// <param name="instance"></param>
    public static void ExecuteSelection_Invoke(ICommand command, ref CommandStatus status, object instance)
    {
      ICodeEditor textEditor = ServiceManager.TextEditors.ActiveEditor as ICodeEditor;
      if (textEditor != null)
        StartExecution(textEditor.Document as SqlDocument,
          ((ISqlLexer)textEditor.Source.Lexer).GetDelimiterStatement(textEditor.Selection.Location) + textEditor.SelectedText, textEditor.Selection);
    }

    /// <summary>
    /// Updates the status of the command that executes the current SQL statement.
    /// </summary>
    /// <param name="command">A command to update.</param>
    /// <param name="status">The status of the command.</param>
    /// <param name="instance"></param>
    public static void ExecuteCurrent_Update(ICommand command, ref CommandStatus status, object instance)
    {
      ICodeEditor textEditor = ServiceManager.TextEditors.ActiveEditor as ICodeEditor;
      bool updateStatus = false;
      bool visibleStatus = false;
      if (textEditor != null)
      {
        visibleStatus = !IsDebugExpressionEditor(textEditor);
        if (visibleStatus)
        {
          SqlDocument doc = textEditor.Document as SqlDocument;
          // Executing the current statement is offered only when nothing is selected, so it never
          // shows at the same time as executing the selection.
          visibleStatus = textEditor.SelectedText == string.Empty && textEditor.Source != null;
          if (visibleStatus)
          {
            // For SQL documents this is also disabled when CanExecuteSelection is true.
            updateStatus = doc == null || (doc.ConnectionSupport != null && doc.CanExecute() && !doc.CanExecuteSelection());
            if (updateStatus)
            {
              if (ServiceManager.Shell.IdeType == IdeType.VisualStudio)
              {
                lock (textEditor.Source)
                {
                }
              }

              // Whether the statement at the caret can run is decided by the parsing source, and
              // this result replaces the earlier checks.
              updateStatus = ((IDbSource)textEditor.Source).IsActionEnabled(textEditor.CaretPosition, TextAction.Execute);
            }
          }
        }
      }

      command.Enabled = updateStatus;
      command.Visible = visibleStatus;
    }

    private void Execute(ICommand command, ref CommandStatus status, object instance)
    {
      this.StartExecution();
    }

    /// <summary>
    /// Updates the commands status of Document.
    /// </summary>
    /// <param name="command">The command whose status is returned</param>
    /// <param name="status">The status of the command.</param>
    /// <param name="instance"></param>
    protected virtual void Execute_Update(ICommand command, ref CommandStatus status, object instance)
    {
      command.Enabled = this.CanExecute();
    }

    /// <summary>
    /// Executes SQL code from a text editor.
    /// </summary>
    /// <param name="command">A command to invoke.</param>
    /// <param name="status">The status of the command.</param>
    /// <param name="instance"></param>
    public static void ExecuteCurrent_Invoke(ICommand command, ref CommandStatus status, object instance)
    {
      ICodeEditor textEditor = ServiceManager.TextEditors.ActiveEditor as ICodeEditor;
      if (textEditor == null)
        return;
      
      TextSpan span;
      // A null text means no executable statement at the caret, and nothing runs.
      string text = ((IDbSource)textEditor.Source).GetText(textEditor.CaretPosition, TextAction.Execute, out span);

      if (text != null)
        StartExecution(textEditor.Document as SqlDocument, text, span.ToRect());
    }

    private static void StartExecution(SqlDocument doc, string text, Rectangle span)
    {
      if (doc != null)
      {
        doc.StartFragmentExecution(text, span);
      }
      else
      {
        // Without an SQL document, the text runs in a new SQL document that uses the current
        // connectable's connection. The document is marked modified before it starts. Nothing
        // happens if there is no connectable or the new document is not a SqlDocument.
        IConnectable connectable = DocumentUtils.GetConnectable();
        if (connectable != null)
        {
          doc = ServiceManager.Documents.CreateDocument(
            DocumentUtils.GenerateSqlMoniker(string.Empty, "Text"), "Text",
            connectable.Provider, true, null, null) as SqlDocument;
          if (doc == null)
            return;

          doc.ConnectionSupport = connectable.ConnectionSupport;
          doc.Sql = text;

          ServiceManager.Windows.CreateDocumentWindow(doc);

          doc.SetModified(true);
          doc.StartExecution();
        }
      }
    }

    private static bool IsDebugExpressionEditor(ITextEditor textEditor)
    {
      // Walks from the editor's window handle up through its parent windows. The first ancestor
      // whose style value has the tested bit set decides the result. If that ancestor is the main
      // window, this is not a debug expression editor; if it is any other window, it is. If no
      // ancestor has the bit, the result is false.
      for (IntPtr handle = ((Control)textEditor).Handle; handle != IntPtr.Zero; handle = UnsafeNativeMethods.GetParent(handle))
      {
        int st = UnsafeNativeMethods.GetWindowLong(handle, -16);
        // The style test stops at the first matching ancestor, so only the nearest such window is
        // compared with the main window handle.
        if ((st & 0x80000) != 0)
          return handle != ServiceManager.MainWindow.Handle;
      }
      return false;
    }
    #endregion
  }
}
