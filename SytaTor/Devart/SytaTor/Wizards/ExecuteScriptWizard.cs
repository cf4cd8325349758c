/*
 * Wizard that runs a SQL script file against a named connection, optionally switching to another
 * database for the run. Setting ConnectionName resolves the connection. IsPageValid checks the
 * file, opens the connection and saves an open copy of the file. DoExecuteInternal then locks the
 * connection, feeds the file to a provider DbScript and, for each statement raised, runs a lazily
 * created SqlExecutor and reports progress. The wizard is its own IErrorProvider: AddError counts
 * errors, keeps the last message and shifts spans by the current statement's line.
 * GetResultMessage turns that state into the finish text.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using JallaRel.Common;
using JallaRel.Data;
using System.Windows.Forms;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.Wizards {
  using Devart.Shell;
  using Devart.Shell.Controls;
  using Devart.Shell.Utils;
  using Devart.Shell.Wizards;

  public class ExecuteScriptWizard : SytaTorWizard, IErrorProvider {
    private string _connectionName;
    private string _fileName;
    private string _databaseName;
    private IDocument sqlDocument;
    /// <summary>
    /// Length used as the 100% mark for progress; halved for multi-byte encodings other than UTF-8.
    /// </summary>
    private long _fileLength;

    /// <summary>
    /// Copied into the executor when it is created; later changes do not reach an existing
    /// executor.
    /// </summary>
    protected bool ignoreAll;
    private string _fileNameWoExt;
    private int _errorCount;
    /// <summary>
    /// Last error text; null once the most recent statement succeeded or when nothing failed.
    /// </summary>
    private string _resultMessage;
    private SqlExecutor executor;
    /// <summary>
    /// Line number of the statement being run, added to error spans.
    /// </summary>
    private int _lineOffset;
    /// <summary>
    /// Set when the first statement starts; OutputEndInfo prints the failed-script line only while
    /// this is false.
    /// </summary>
    private bool _atExecution;

    public ExecuteScriptWizard()
      : base() {
      this.Name = "ExecuteScriptWizard";
      this.Caption = SR.ExecuteScriptWizard_Caption;
      this.actionText = SR.ExecuteScriptWizard_ActionText;
      this.CanCheckTransaction = true;
      this.needsNavigationButtons = false;
    }

    public string FileName {
      get { return _fileName; }
      set { _fileName = value; }
    }

    public string ConnectionName {
      get { return _connectionName; }
      set {
        // Only a changed name triggers a lookup; the first connection with that exact name wins,
        // and an unknown name throws InvalidOperationException with ConnectionSupport left null.
        if (value != _connectionName) {
          _connectionName = value;
          ConnectionSupport = null;
          IDataConnectionService ConnSvc = ServiceManager.GetService<IDataConnectionService>();
          foreach (IDataConnection DataConn in ConnSvc)
            if (DataConn.Name == value) {
              ConnectionSupport = DataConn.ConnectionSupport;
              break;
            }

          if (ConnectionSupport == null)
            throw new InvalidOperationException();
        }
      }
    }

    public string DatabaseName {
      get { return _databaseName; }
      set { _databaseName = value; }
    }

    public virtual string DatabaseCaption { get; set; }

    public virtual bool AllowDatabaseSelection {
      get { return true; }
    }

    /// <summary>
    /// Created on first use from the connection's factory, with this wizard as ErrorProvider, the
    /// caption as moniker and error messages, navigation and SQL output turned off.
    /// </summary>
    SqlExecutor SqlExecutor {
      get {
        if (this.executor == null) {
          this.executor = (SqlExecutor)ConnectionSupport.Factory.CreateObject("SqlExecutor");
          this.executor.ConnectionSupport = ConnectionSupport;
          this.executor.IgnoreAllErrors = ignoreAll;
          this.executor.NavigateToError = false;
          this.executor.PutSqlToOutput = false;
          this.executor.ShowErrorMessages = false;
          this.executor.Moniker = Caption;
          this.executor.ErrorProvider = this;
        }
        return this.executor;
      }
    }

    public override bool IsPropertySupported(string propertyName) {
      return ((propertyName == "VisibleOpenResult") || base.IsPropertySupported(propertyName));
    }

    /// <summary>
    /// ResultMessage is computed on each read from the current error state; VisibleOpenResult is
    /// always false.
    /// </summary>
    public override object GetProperty(string propertyName) {
      if (propertyName == "ResultMessage")
        return this.GetResultMessage();
      if (propertyName == "VisibleOpenResult")
        return false;
      return base.GetProperty(propertyName);
    }

    #region Abort
    public override void Abort() {
      // Confirmation is asked only on the progress page; declining leaves the run going.
      if (this.CurrentPageId == "PageProgress") {
        if (!ServiceManager.Messages.AskQuestion(this.Window,
          string.Format(System.Globalization.CultureInfo.CurrentCulture,
          SR.AbortQuestion, SR.FileExecution)))
          return;
      }

      // The executor exists only once execution has begun.
      if (executor != null)
        executor.Cancel();
      base.Abort();
    }
    #endregion

    protected override void DoExecuteInternal() {
      StreamReader sr = null;

      _fileNameWoExt = Path.GetFileName(FileName);
      // The connection stays locked for the whole run and is unlocked in the outer finally.
      IDbConnectionExtension connection = ConnectionSupport.LockIDbConnection();
      this.SqlExecutor.ExternalConnection = connection;
      string oldDatabase = ConnectionSupport.Database;
      // Switches only when the connection reports a current database and the chosen one differs;
      // e.g. current "A", chosen "B" switches to B and back to A afterwards.
      bool changeDatabase = !String.IsNullOrEmpty(oldDatabase) && DatabaseName != oldDatabase;
      var script = (IDbScript)ConnectionSupport.Factory.CreateObject("DbScript");
      try {
        OutputStartInfo();
        CheckIDbConnection(connection);

        // Encoding.Default is the fallback; StreamReader can still detect a byte order mark.
        sr = new StreamReader(_fileName, Encoding.Default);
        _fileLength = sr.BaseStream.Length;
        
        //detect UTF-16\UTF-32
        if (_fileLength > 1) {
          // Peek forces the encoding detection. For a two-byte encoding the byte length is halved,
          // e.g. a 2000-byte UTF-16 file gives 1000, so a statement at offset 500 shows 50%.
          sr.Peek();  //get detected encoding
          if (!sr.CurrentEncoding.IsSingleByte && sr.CurrentEncoding != Encoding.UTF8)
            _fileLength /= 2;
        }

        script.Connection = connection;
        script.Open(sr);
        bool fatalDbError = false;
        try {
          if (changeDatabase)
            ChangeDatabase(connection, DatabaseName);
          script.StatementExecute += ScriptOnStatementExecute;
          script.Execute();
        } catch (DbException ex) {
          // Keeps an earlier error message and records whether the error is fatal before
          // rethrowing to the outer handlers.
          if (_resultMessage == null)
            _resultMessage = ex.Message;
          fatalDbError = ConnectionSupport.IsFatalError(ex);
          throw;
        } finally {
          //move to the previous database
          if (!fatalDbError && connection.State == ConnectionState.Open)
            try {
              // The previous database is restored unless the error was fatal or the connection is
              // no longer open; if switching back fails the connection is closed.
              if (changeDatabase)
                ChangeDatabase(connection, oldDatabase);
            } catch (Exception) {
              connection.Close();
            }
        }

        //refresh Explorer node regardless of success to make sure that changes in the database are shown
        IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
        // Refreshes the first connection with the same name, and only when it has a nested
        // hierarchy, through its parent.
        foreach (IDataConnection current in connections) {
          if (current.Name == ConnectionSupport.DataConnection.Name) {
            if (current.NestedHierarchy != null)
              current.ParentHierarchy.StartRefresh(current);
            break;
          }
        }
      } catch (OperationAbortedException oaex) {
        // An abort raised from the statement handler ends the run with only a trace.
        Tracer.WriteException(oaex);
      } catch (IOException ioex) {
        // File errors always replace the message and also go to the shell's exception handling;
        // MessageException and other exceptions keep an earlier message, and only the last group
        // rethrows.
        _resultMessage = ioex.Message;
        OutputException(ioex);
        ServiceManager.HandleException(this, ioex);
      } catch (MessageException msgex) {
        if (_resultMessage == null)
          _resultMessage = msgex.Message;
        OutputException(msgex);
      } catch (Exception ex) {
        if (_resultMessage == null)
          _resultMessage = ex.Message;
        OutputException(ex);
        throw;
      } finally {
        // Runs on every path: the reader is closed, the connection unlocked and the summary
        // written.
        if (sr != null)
          sr.Close();

        ConnectionSupport.UnlockIDbConnection(connection);
        OutputEndInfo();
      }
    }

    protected override void RegisterPages() {
      this.RegisterPage(typeof(ExecuteScriptFilePage), 
        "PageExecuteScriptFile", 
        SR.ExecuteScriptFilePage_Caption,
        SR.ExecuteScriptFilePage_Description,
        DbHelpKeywords.ExecuteScriptFilePage);

      this.RegisterPage(typeof(ProgressPage), 
        "PageProgress",
        SR.ExecuteScriptProgressPage_Caption, 
        SR.ProgressPage_Description, 
        DbHelpKeywords.ExecuteScriptProgressPage);

      // Removes the first '&' from the button text, e.g. "&Finish" becomes "Finish", before it
      // goes into the finish page description.
      int ampPos = GlossaryRes.FinishBtnText.IndexOf('&');
      string finishBtnText = ampPos >= 0 ? GlossaryRes.FinishBtnText.Remove(ampPos, 1) : GlossaryRes.FinishBtnText;
      
      this.RegisterPage(typeof(FinishPage), 
        "PageFinish",
        SR.FinishPage_Caption,
        String.Format(System.Globalization.CultureInfo.CurrentCulture, SR.FinishPage_Description, finishBtnText),
        DbHelpKeywords.ExecuteScriptFinishPage);
    }

    /// <summary>
    /// Opens the connection to list its databases; with no connection returns an empty array.
    /// </summary>
    public virtual string[] GetDatabases() {
      if (ConnectionSupport != null) {
        ConnectionSupport.Open();
        return ConnectionSupport.GetDatabaseNames(false);
      }
      return new string[] { };
    }

    protected override UISequenceSteps GetUISequenceStep(string pageId) {
      if (pageId == "PageExecuteScriptFile")
        return UISequenceSteps.PageExecuteScriptFile;
      else if (pageId == "PageProgress")
        return UISequenceSteps.PageProgress;
      else if (pageId == "PageFinish")
        return UISequenceSteps.PageFinish;
      return base.GetUISequenceStep(pageId);
    }

    protected override bool CanShowPage(bool forward, string currentPageId, string candidateId) {
      // Moving forward is always allowed; only backward moves ask the base class.
      if (forward)
        return true;
      return base.CanShowPage(forward, currentPageId, candidateId);
    }

    protected override bool IsPageValid(string pageId) {
      if (!base.IsPageValid(pageId))
        return false;

      if (pageId == "PageExecuteScriptFile") {
        try {
          // ValidatePath may rewrite _fileName through the ref argument; any result but Ok shows a
          // warning and keeps the page, and an ArgumentException is reported as a
          // MessageException.
          if (FileUtils.ValidatePath(ref this._fileName, null, ValidatePathOptions.ValidateFilesOnly) !=
            ValidatePathResult.Ok) {
            ServiceManager.Messages.ShowWarning(this.Window, String.Format(
              System.Globalization.CultureInfo.CurrentCulture, DbErrorsRes.FileNotExists, _fileName));
            return false;
          }
        } catch(ArgumentException ex) {
          ServiceManager.HandleException(this, new MessageException(ex.Message, ex));
          return false;
        }

        try {
          // The connection is opened here so a failure is reported on this page and blocks it.
          ConnectionSupport.Open();
        } catch (MessageException ex) {
          ServiceManager.HandleException(this, ex);
          return false;
        }

        // An open SQL document for the file is saved before running; if it has unsaved edits the
        // user must agree first.
        sqlDocument = GetDocumentByFileName();
        if (sqlDocument != null) {
          if (sqlDocument.Modified &&
            !ServiceManager.Messages.AskQuestion(this.Window, String.Format(
              System.Globalization.CultureInfo.CurrentCulture, SR.BackupWizard_SaveAndProceed, this.FileName)))
            return false;

          ServiceManager.Documents.SaveDocument(sqlDocument, SaveOptions.SilentSave, null);
        }
      }

      return true;
    }

    /// <summary>
    /// Empty by default, so DatabaseName has no effect unless a subclass switches the connection
    /// here.
    /// </summary>
    protected virtual void ChangeDatabase(IDbConnectionExtension connection, string databaseName) {
      
    }

    private void OutputStartInfo() {
      ServiceManager.Output.SetScroll("General", true);
      ServiceManager.Output.OutputString("General",
        String.Format(CultureInfo.CurrentCulture, SR.SqlDocument_ExecutionStarted, _fileNameWoExt), false);
      ServiceManager.Output.OutputString("General",
        String.Format(CultureInfo.CurrentCulture, SR.RestoringFile, FileName), false);
      ServiceManager.Output.OutputString("General", Environment.NewLine, false);
    }

    private void OutputEndInfo() {
      // The summary line is written only when no error message is pending; the failure line only
      // when errors exist and no statement had started.
      bool showErrors = _errorCount > 0 || _resultMessage != null;
      if (_resultMessage == null) {
        ServiceManager.Output.OutputString("General",
          String.Format(CultureInfo.CurrentCulture, "\r\n------- {0} -------", GetResultMessage()), showErrors);
      }
      if (showErrors && !_atExecution) {
        ServiceManager.Output.OutputString("General",
          String.Format(CultureInfo.CurrentCulture, "\r\n------- {0}: {1} -------",
          SR.SqlDocument_ScriptFailed, _fileNameWoExt), showErrors);
      }
    }

    private IDocument GetDocumentByFileName() {
      // Matches only SqlDocument instances whose moniker equals FileName.
      foreach(IDocument document in ServiceManager.Documents) 
        if (document is SqlDocument && document.Moniker == FileName)
          return document;
      return null;
    }

    /// <summary>
    /// Requires a non-null, open connection; either failure throws InvalidOperationException, which
    /// the catch-all records and rethrows.
    /// </summary>
    static void CheckIDbConnection(IDbConnection connection) {
      if (connection == null)
        throw new InvalidOperationException();

      if (connection.State != ConnectionState.Open)
        throw new InvalidOperationException();
    }

    void ScriptOnStatementExecute(object sender, DbStatementExecuteEventArgs e) {
      // Checked before each statement so an abort stops the script between statements.
      if (Aborted)
        throw new OperationAbortedException();

      _atExecution = true;
      e.StatementStatus = SqlStatementStatus.WaitingForExecution;
      // Uses the executor field, which DoExecuteInternal already created through SqlExecutor
      // before the script started.
      executor.Sql = e.Text;
      // Offset over file length as a percentage, e.g. offset 250 of 1000 gives 25.
      int progress = Convert.ToInt32((float)e.Offset / (float)_fileLength * 100f);
      OnProgress(new WizardProgressEventArgs(progress,
        String.Format(System.Globalization.CultureInfo.CurrentCulture,
        SR.ExecutingScript, progress)));
      _lineOffset = e.LineNumber;
      // A successful statement clears _resultMessage, so only a failure in the last statement
      // leaves one; a DbException is swallowed so the script moves on.
      try {
        executor.Invoke();
        _resultMessage = null;
      } catch (DbException) {
      }
    }

    private string GetResultMessage() {
      // With three statements where only the second fails, the count is 1 and the third clears the
      // message, giving the succeeded text with 1; if the last one fails the message stays and the
      // fail text is returned.
      if (_resultMessage == null) {
        if (Aborted)
          return String.Format(System.Globalization.CultureInfo.CurrentCulture, SR.UserAbort);
        if (_errorCount > 0)
          return String.Format(System.Globalization.CultureInfo.CurrentCulture, 
            SR.ExecuteScriptFinishPage_Succeeded, _errorCount);
        return SR.ExecuteScriptFinishPage_Successfully;
      } else {
        if (_errorCount > 0)
          return SR.RestoreFinishPage_RestoreFailMsg;
        return _resultMessage;
      }
    }

    private void OutputException(Exception ex) {
      // The error built by AddError, with an empty span, is attached to the output line.
      ServiceManager.Output.OutputErrorString("General", ex.Message,
        AddError(0, ex.Message, Caption, TextSpan.Empty));
    }

    // IErrorProvider
    public virtual IError AddError(ErrorCategory category, string description, string moniker,
      TextSpan span) {
      if (category == ErrorCategory.Error || category == ErrorCategory.CriticalError) {
        _errorCount++;
        _resultMessage = description;
      }
      return new Error(null, category, description, null,
        new TextSpan(span.Left, span.Top + _lineOffset, span.Right, span.Bottom));
    }

    /// <summary>
    /// Errors from this wizard support neither navigation nor removal; both calls throw.
    /// </summary>
    public void NavigateToError(IError error) {
      throw new InvalidOperationException();
    }

    public void OnRemoveError(IError error) {
      throw new InvalidOperationException();
    }
    // IErrorProvider
  }
}
