/*
 * Base class for a database provider module in the shell. Attach adds an error handler, creates
 * the SQL monitor, registers help keywords and command handlers, and then initializes popups.
 * SetupUI adds the module's commands and places them on menus and toolbars, and that layout
 * depends on the IDE type. Every command name is ContextPrefix plus a fixed name, grouped under
 * CommandGroup. The provider object factory is built on first need by EnsureObjectFactory, which
 * command handlers, InvokeCommand and GetService call before any factory-based work. A failed
 * build sets isCrashed, so later commands retry it, and GetService hands out the factory, editor
 * factory and language service by the Guids subclasses supply.
 */
using System;

namespace Devart.SytaTor {
  using Devart.Shell;
  using Devart.Shell.Events;
  using Devart.Shell.EnvDTE;
  using Devart.Shell.Controls;
  using Devart.Shell.Utils;
  using Devart.Shell.Wizards;
  using Devart.SytaTor.Wizards;
  
  public abstract class DatabaseProviderModule : CommandTargetHelper, IModule {
    /// <summary>
    /// Static, so one value serves every module instance; each constructor overwrites it with
    /// ContextPrefix + "Database", e.g. plain "Database" when the prefix is empty.
    /// </summary>
    protected static string CommandGroup = string.Empty;
    /// <summary>
    /// Guards RegisterCommandHandlers so a second call registers nothing twice.
    /// </summary>
    bool commandHandlersRegistered;
    ErrorHandlerWrapper errorHandler;
    /// <summary>
    /// Built on first need by EnsureObjectFactory and then reused by every later caller.
    /// </summary>
    private DatabaseProviderObjectFactory _objectFactory;
    protected IProductInfo productInfo;
    /// <summary>
    /// Set when EnsureObjectFactory throws; InvokeCommand then retries factory creation before
    /// running module commands.
    /// </summary>
    bool isCrashed;

    // Override in descendant classes if necessary
    protected virtual string ContextPrefix {
      get { return string.Empty; }
    }

    protected abstract Guid ModuleId { get; }
    
    protected abstract Guid ProviderId { get; }

    protected abstract Guid EditorFactoryId { get; }

    protected abstract Guid LanguageServiceId { get; }

    /// <summary>
    /// Both defaults resolve from the container keyed by providerId, which only the protected
    /// constructor assigns; the parameterless constructor leaves it Guid.Empty.
    /// </summary>
    protected virtual ILanguageService CreateLanguageService() { return ServiceManager.GetContainer(providerId).ResolveLanguage(); }
    
    /// <summary>
    /// The cast requires the container's IDatabaseProviderObjectFactory to be a
    /// DatabaseProviderObjectFactory, otherwise it throws InvalidCastException.
    /// </summary>
    protected virtual DatabaseProviderObjectFactory CreateObjectFactory() { return (DatabaseProviderObjectFactory)ServiceManager.GetContainer(providerId).Resolve<IDatabaseProviderObjectFactory>(); }

    protected virtual Guid DbEditorsModuleGuid { get { return Guid.Empty; } }

    /// <summary>
    /// Default returns null; Attach stores the result in sqlMonitor.
    /// </summary>
    protected virtual IDbMonitor CreateSqlMonitor() { return null; }

    /// <summary>
    /// UpdateCommand hides and disables any command for which this returns false.
    /// </summary>
    protected virtual bool IsCommandAllowed(string commandName, string commandGroup) { return true; }

    protected virtual ProviderErrorHandler CreateErrorHandler() { return new ProviderErrorHandler(this); }

    /// <summary>
    /// Each read calls CreateErrorHandler, so every access yields a new handler.
    /// </summary>
    internal ProviderErrorHandler ProviderErrorHandler { get { return CreateErrorHandler(); } }

    protected delegate object CreateInstanceDelegate();

    /// <summary>
    /// Invokes the delegate and returns its result unchanged.
    /// </summary>
    protected static object Instantiate(CreateInstanceDelegate creator) { return creator(); }

    readonly Guid providerId;
    IDbMonitor sqlMonitor;

    /// <summary>
    /// The object factory and language service come from the provider's container.
    /// </summary>
    protected DatabaseProviderModule(Guid providerId) : this() { this.providerId = providerId; }

    protected abstract IDocumentFactory CreateEditorFactory();
    
    public DatabaseProviderModule() {
      // ContextPrefix is virtual and read here from the base constructor, before any derived
      // constructor body runs, so an override must not rely on derived fields.
      CommandGroup = ContextPrefix + "Database";
      productInfo = ServiceManager.Shell.ProductInfo;
    }

    #region Object Factory Creation
    /// <summary>
    /// Returns at once when a factory exists; otherwise tries again on every call.
    /// </summary>
    private void EnsureObjectFactory() {
      if (this._objectFactory != null)
        return;

      try {
        // Outside Visual Studio the trial check runs first; if it throws, the factory is not
        // created.
        if (ServiceManager.Shell.IdeType != IdeType.VisualStudio) {
          productInfo.CheckTrial(0);
        }

        _objectFactory = CreateObjectFactory();
        _objectFactory.ProductInfo = productInfo;
      } catch {
        isCrashed = true;
        throw;
      }
    }
    #endregion Object Factory Creation

    #region Setup Commands and Command Bars
    /// <summary>
    /// ExecuteScript always goes on CRDatabaseMenu; Visual Studio also places DataComparisonNew on
    /// the File menu and both commands on the Standard toolbar; other IDEs get NewConnectionNew,
    /// NewSql, NewQuery and Help commands; only Standalone builds its own top-level menu.
    /// </summary>
    public virtual void SetupUI() {
      ICommandService Commands = ServiceManager.Commands;
      ICommandBarService CommandBars = ServiceManager.CommandBars;
      bool visualStudioMode = ServiceManager.Shell.IdeType == IdeType.VisualStudio;
      
      Commands.RegisterCommandGroup(CommandGroup, this.ModuleId);

      Commands.AddCommand(
        this.ContextPrefix + "ExecuteScript",
        CommandGroup,
        "File",
        SR.ExecuteScriptMenuText,
        SR.FileExecuteScriptCmdTooltip,
        1018,
        0);

      Commands.AddCommand(
        this.ContextPrefix + "DataComparisonNew",
        CommandGroup,
        "Database",
        SR.DataComparisonNewCmdText,
        SR.DataComparisonNewCmdTooltip,
        1509,
        0);

      string cmdNameForDataCompare = visualStudioMode ? "DataComparison" : "DataComparisonNew";

      CommandBars.AddBarControl(CommandBarControlType.Button, this.ContextPrefix + "ExecuteScript",
        CommandGroup, "CRDatabaseMenu", 4010);

      if (ServiceManager.Shell.IdeType == IdeType.VisualStudio) {
        CommandBars.AddBarControl(CommandBarControlType.Button, this.ContextPrefix + "DataComparisonNew",
          CommandGroup, "CRFileMenu", 310);

        CommandBars.AddBarControl(CommandBarControlType.Button, this.ContextPrefix + "DataComparisonNew",
          CommandGroup, "ToolbarStandard", 505);
        CommandBars.AddBarControl(CommandBarControlType.Button, this.ContextPrefix + "ExecuteScript",
          CommandGroup, "ToolbarStandard", 1010);
      }

      if (ServiceManager.Shell.IdeType != IdeType.VisualStudio) {
        Commands.AddCommand(this.ContextPrefix + "NewConnectionNew",
          CommandGroup, "Database", SR.NewConnectionNewCmdText, SR.NewConnectionNewCmdText,
          1010, 0);
        Commands.AddCommand(this.ContextPrefix + "NewSql", CommandGroup, "File",
          SR.NewSqlEditorNewCmdText, SR.NewSqlEditorCmdToolTip, 1000, 0);
        Commands.AddCommand(this.ContextPrefix + "NewQuery", CommandGroup, "File",
          SR.NewQueryBuilderNewCmdText, SR.NewQueryBuilderCmdToolTip, 1002, 0);
        Commands.AddCommand(this.ContextPrefix + "Help", CommandGroup, "Help", SR.HelpCmdText,
          SR.HelpCmdTooltip, 51, 0);
      }

      if (ServiceManager.Shell.IdeType == IdeType.Standalone) {
        IDatabaseProviderService ProviderService = ServiceManager.GetService<IDatabaseProviderService>();
        string CompanyName = ProviderService[this.ProviderId].DisplayName;
        // The menu name comes from the provider's display name with spaces replaced, e.g. "My
        // Provider" gives "CRMy_Provider".
        string CRMenuName = "CR" + CompanyName.Replace(' ', '_');
        // Includes ContextPrefix, unlike the shared "CRDatabaseMenu" that ExecuteScript is placed
        // on above.
        string DatabaseMenuName = this.ContextPrefix + "CRDatabaseMenu";

        // New menu item
        CommandBars.AddCommandBar(CommandBarType.Menu, CRMenuName, CompanyName, "CRMainMenu",
          1710, true);

        // Database menu
        CommandBars.AddCommandBar(CommandBarType.Menu, DatabaseMenuName, SR.DatabaseBar_DisplayName,
          CRMenuName, 1010, true);

        CommandBars.AddBarControl(CommandBarControlType.Button, this.ContextPrefix + "NewSql",
          CommandGroup, CRMenuName, 510);

        //client 'Help' items
        CommandBars.AddBarControl(CommandBarControlType.Button, this.ContextPrefix + "Help",
          CommandGroup, CRMenuName, 2010);
        CommandBars.AddBarControl(CommandBarControlType.Button, this.ContextPrefix + "Feedback",
          CommandGroup, CRMenuName, 2020);
        CommandBars.AddBarControl(CommandBarControlType.Button, this.ContextPrefix + "About",
          CommandGroup, CRMenuName, 2030);

        CommandBars.AddBarControl(CommandBarControlType.Button, this.ContextPrefix + "NewConnectionNew",
          CommandGroup, DatabaseMenuName, 510);

        CommandBars.AddBarControl(CommandBarControlType.Button, this.ContextPrefix +
          cmdNameForDataCompare, CommandGroup, DatabaseMenuName, 630);
      }
    }
    #endregion Setup Commands and Command Bars

    #region Commands Handlers Registration

    /// <summary>
    /// Visual Studio gets handlers only for ExecuteScript and DataComparisonNew; other IDEs also
    /// get NewConnectionNew, NewSql and Help, which have no update handler.
    /// </summary>
    protected virtual void RegisterCommandHandlers() {
      if (commandHandlersRegistered)
        return;
      commandHandlersRegistered = true;

      IdeType ideType = ServiceManager.Shell.IdeType;
      
      // ExecuteScript command handler
      this.RegisterCommandHandlers(this.ContextPrefix + "ExecuteScript", CommandGroup,
        new Devart.Shell.CommandHandler(this.ExecuteScriptCommandHandler), 
        new Devart.Shell.CommandHandler(this.ExecuteScriptCommandUpdateHandler));

      // Schema / Data Comparison command handler
      this.RegisterCommandHandlers(this.ContextPrefix + "DataComparisonNew", CommandGroup,
        new Devart.Shell.CommandHandler(this.DataComparisonCommandHandler),
        new Devart.Shell.CommandHandler(this.DataComparisonCommandUpdateHandler));

      if (ServiceManager.Shell.IdeType != IdeType.VisualStudio) {
        this.RegisterCommandHandlers(this.ContextPrefix + "NewConnectionNew", CommandGroup,
          new Devart.Shell.CommandHandler(this.NewConnectionCommandHandler), null);
        this.RegisterCommandHandlers(this.ContextPrefix + "NewSql", CommandGroup,
          new Devart.Shell.CommandHandler(this.NewSqlEditorCommandHandler), null);
        this.RegisterCommandHandlers(this.ContextPrefix + "Help", CommandGroup,
          new Devart.Shell.CommandHandler(this.HelpCommandHandler), null);
      }
    }

    /// <summary>
    /// Enabled only when the explorer's current connection exists, is valid and belongs to this
    /// module's provider.
    /// </summary>
    void ExecuteScriptCommandUpdateHandler(ICommand command, ref CommandStatus status, object param) {
      IExplorerService Explorer = ServiceManager.GetService<IExplorerService>();
      IDataConnection CurrentConnection = Explorer.CurrentConnection;
      command.Enabled = (CurrentConnection != null) && (CurrentConnection.IsValid) &&
        (CurrentConnection.Provider == this.ProviderId);
    }

    /// <summary>
    /// Enabled when at least one connection is defined, whatever its provider.
    /// </summary>
    void DataComparisonCommandUpdateHandler(ICommand command, ref CommandStatus status, object param) {
      IDataConnectionService ConnSvc = ServiceManager.GetService<IDataConnectionService>();
      command.Enabled = ConnSvc.Count > 0;
    }

    /// <summary>
    /// The wizard comes from the provider factory, so the factory is ensured first; if it cannot be
    /// created the exception ends the command.
    /// </summary>
    void ExecuteScriptCommandHandler(ICommand command, ref CommandStatus status, object param) {
      EnsureObjectFactory();
      ExecuteScriptWizard Wizard = (ExecuteScriptWizard)((IWizardFactory)_objectFactory.CreateObject("WizardFactory")).CreateWizard("ExecuteScriptWizard");
      IExplorerService explorer = ServiceManager.GetService<IExplorerService>();
      // Prefers the explorer's current connection, otherwise takes the first defined connection;
      // the ConnectionName setter throws if no connection has that name.
      if (explorer != null && explorer.CurrentConnection != null)
        Wizard.ConnectionName = explorer.CurrentConnection.Name;
      else
        Wizard.ConnectionName = ServiceManager.GetService<IDataConnectionService>()[0].Name;
      Wizard.Execute();
    }

    void DataComparisonCommandHandler(ICommand command, ref CommandStatus status, object param) {
      EnsureObjectFactory();
      IPropertyProvider wizard = null;
      // Accepts both the DataComparison and DataComparisonNew names; for any other name no wizard
      // is created and nothing runs.
      if (command.Name == this.ContextPrefix + "DataComparison" || command.Name == this.ContextPrefix + "DataComparisonNew") {
        IWizardFactory factory = (IWizardFactory)_objectFactory.CreateObject("WizardFactory");
        wizard = factory.CreateWizard("DataComparisonWizard");
      }

      if (wizard != null) {
        IExplorerService Explorer = ServiceManager.GetService<IExplorerService>();
        IDataConnection currentConn = (Explorer == null) ? null : Explorer.CurrentConnection;
        // The current connection is offered as the comparison source, with its database as source
        // schema when one is set.
        if (currentConn != null) {
          wizard.SetProperty("SourceDataConnectionSupport", currentConn.ConnectionSupport);
          if (!string.IsNullOrEmpty(currentConn.ConnectionSupport.Database))
            wizard.SetProperty("SourceSchema", currentConn.ConnectionSupport.Database);
        }
        ((IWizard)wizard).Execute();
      }
    }

    void DatabaseProvidersCommandUpdateHandler(ICommand command, ref CommandStatus status, object param) {
      command.Enabled = ServiceManager.GetService<IDatabaseProviderService>().Count > 0;
    }

    void NewSqlEditorCommandHandler(ICommand command, ref CommandStatus status, object param) {
      // Creates an untitled Text document with this module's EditorFactoryId and then opens a
      // window for it.
      string moniker = DocumentUtils.GenerateSqlMoniker(string.Empty, "Text");
      IDocument document = ServiceManager.Documents.CreateDocument(
        moniker, "Text", this.EditorFactoryId, true, null, null);
      ServiceManager.Windows.CreateDocumentWindow(document);
    }

    void NewConnectionCommandHandler(ICommand command, ref CommandStatus status, object param) {
      // Passes this provider's id to the connection prompt.
      ServiceManager.GetService<IDataConnectionService>().PromptAndAddConnection(this.ProviderId);
    }

    void HelpCommandHandler(ICommand command, ref CommandStatus status, object param) {
      ShowHelp();
    }
    #endregion Commands Handlers Registration

    protected virtual void InitializePopups() {
    }

    /// <summary>
    /// Does nothing if no tool window has that id.
    /// </summary>
    protected void ShowToolWindow(Guid id, bool allowRenewConnection) {
      ShowToolWindow(ServiceManager.Windows.FindToolWindow(id), allowRenewConnection);
    }

    protected void ShowToolWindow(IToolWindow toolWindow, bool allowRenewConnection) {
      if (toolWindow == null)
        return;

      // A connection is renewed only when allowed, the window's control already exists and the
      // window is hidden.
      bool renewConnection = allowRenewConnection && toolWindow.IsControlCreated && !toolWindow.Visible;

      IConnectable connectable = (IConnectable)toolWindow.HostedControl;

      IDataConnection current = ServiceManager.GetService<IExplorerService>().CurrentConnection;
      IDataConnectionSupport currentDataConnectionSupport = (current != null) ? current.ConnectionSupport : null;

      // Nothing to renew when the window already holds the very same connection object as the
      // explorer; only reference identity counts.
      if (renewConnection && object.ReferenceEquals(currentDataConnectionSupport, connectable.ConnectionSupport))
        renewConnection = false;

      // Without renewal the window connects itself on activation; with renewal auto-connect is
      // switched off before Activate and the connection is assigned afterwards.
      if (!renewConnection) {
        connectable.ConnectOnActivate = true;
        toolWindow.Activate();
      } else {
        connectable.ConnectOnActivate = false;
        toolWindow.Activate();

        // The explorer connection is taken only when the window has no provider yet or the same
        // provider; e.g. a hidden provider A window while the explorer shows a provider B
        // connection ends with ConnectionSupport null.
        if (connectable.Provider == Guid.Empty ||
          (currentDataConnectionSupport != null && connectable.Provider == currentDataConnectionSupport.Provider))
          connectable.ConnectionSupport = currentDataConnectionSupport;
        else
          connectable.ConnectionSupport = null;
      }
    }

    public override CommandStatus UpdateCommand(ICommand command, object instance) {
      // Returns Valid without consulting the base, so disallowed commands stay hidden and
      // disabled.
      if (!IsCommandAllowed(command.Name, command.Group)) { command.Visible = command.Enabled = false; return CommandStatus.Valid; }
      return base.UpdateCommand(command, instance);
    }

    public override CommandStatus InvokeCommand(ICommand command, object instance) {
      // After a failed factory creation, any module command except Help, About and Feedback first
      // retries it; if that fails again the exception escapes and the command does not run.
      if ((isCrashed) && (command.Group == CommandGroup) &&
        (command.Name != ContextPrefix + "Help") && (command.Name != ContextPrefix + "About") &&
        (command.Name != ContextPrefix + "Feedback")) {
        EnsureObjectFactory();
      }

      return base.InvokeCommand(command, instance);
    }

    #region Implementation of IModule
    public virtual IToolWindowControl CreateToolWindowControl(Guid windowId) {
      return null;
    }
    
    public void Attach() {
      // The error handler is added only when the error report service exists. Command handlers are
      // registered after help keywords and before popups are initialized.
      IErrorReportService Service = ServiceManager.GetService<IErrorReportService>();
      if (Service != null) {
        errorHandler = new ErrorHandlerWrapper(this);
        Service.AddErrorHandler(errorHandler);
      }

      sqlMonitor = CreateSqlMonitor();
      RegisterHelpKeywords();
      RegisterCommandHandlers();
      InitializePopups();
    }

    public void Detach() {
      if (errorHandler != null) {
        // The field is cleared whether or not the service was found, so a second Detach does
        // nothing.
        IErrorReportService Service = ServiceManager.TryGetService<IErrorReportService>();
        if (Service != null)
          Service.RemoveErrorHandler(errorHandler);
        errorHandler = null;
      }
    }

    /// <summary>
    /// Each branch ensures the object factory first, so a failed trial check or factory creation
    /// surfaces before a service is returned; the editor factory and language service are created
    /// anew per call, and unknown ids give null.
    /// </summary>
    public virtual object GetService(Guid serviceId) {
      if (serviceId == this.ProviderId) {
        this.EnsureObjectFactory();
        return _objectFactory;
      }

      if (serviceId == this.EditorFactoryId) {
        this.EnsureObjectFactory();
        return this.CreateEditorFactory();
      }

      if (serviceId == this.LanguageServiceId) {
        this.EnsureObjectFactory();
        return this.CreateLanguageService();
      }

      return null;
    }

    public virtual IOptionPage CreateOptionPage(string id) {
      return null;
    }
    
    public virtual IOptionGroup CreateOptionGroup(string id) {
      return null;
    }
    
    #endregion

    protected abstract void RegisterHelpKeywords();
    protected virtual void ShowHelp() {
    }
  }
}
