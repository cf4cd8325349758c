using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell.Common.Utils;
using Devart.Shell.Controls;
using Devart.Shell.Utils;
using Microsoft.Win32;

namespace Devart.Shell.Studio
{
	/// <summary>
	/// The standalone studio shell: it checks the installation, makes the services, loads the
	/// modules, lets the shell and the modules add their commands and bars, and runs the main
	/// window. A product derives from it.
	/// </summary>
	public abstract class StudioShell : CommandTargetHelper, IShell, IOptionProvider
	{
		readonly Dictionary<Guid, Func<object>> objectsWithGuid = new Dictionary<Guid, Func<object>>();
		bool firstIdleDone;

		protected StudioShell(StudioInitParameters parameters)
		{
			InitParameters = parameters;
			FilesToOpen = new List<string>();
			ServiceManager.Shell = this;
			ServiceManager.AddServiceFactory<IModuleService>(() => new ModuleService());
			ServiceManager.AddServiceFactory<IMessageService>(() => new MessageService());
		}

		public StudioInitParameters InitParameters { get; private set; }

		public IProductInfo ProductInfo
		{
			get { return InitParameters.ProductInfo; }
		}

		/// <summary>
		/// Files to open at first idle instead of the startup action.
		/// </summary>
		public IList<string> FilesToOpen { get; private set; }

		/// <summary>
		/// The program's arguments after its name. A first switch that a loaded module's
		/// ICommandLineSupport serves ("/datacompare") runs that module's command-line provider,
		/// with the switches after it, instead of the main window.
		/// </summary>
		public IList<string> CommandLine { get; set; }

		public IdeType IdeType
		{
			get { return IdeType.Standalone; }
		}

		public CultureInfo LocaleInfo
		{
			get { return CultureInfo.CurrentUICulture; }
		}

		public string GetRegistryRoot(RegistryHive hive)
		{
			return "Software\\Devart\\" + ProductInfo.ProductName + "\\";
		}

		public string RegistryRoot
		{
			get { return GetRegistryRoot(RegistryHive.CurrentUser); }
		}

		public event IdeClosingEventHandler IdeClosing;

		public event ModulesUnloadingEventHandler ModulesUnloading;

		internal MainForm MainForm { get; private set; }

		public bool IsRegistered
		{
			get { return IsRegisteredProduct(ProductInfo); }
		}

		/// <summary>
		/// Runs the program until its main window closes. A failed start shows its message and
		/// gives exit code 1.
		/// </summary>
		public int Run()
		{
			try
			{
				CheckIntegrity();
				ServiceManager.MarshalingControl.CreateControl();
				InitializeBaseServices();
				((ModuleService)ServiceManager.Modules).LoadModules();
				ICommandLineProvider commandLine = FindCommandLineProvider();
				if (commandLine != null)
					return commandLine.Execute(CommandLine[0].Substring(1), CommandLine.Skip(1).ToList(), Console.Out);
				RegisterObjectsWithGuid();
				MainForm = new MainForm { Text = ProductInfo.ProductName + (IsRegistered ? string.Empty : " " + SR.EvaluationTitleSuffix) };
				SetupUI();
				foreach (IModule module in ServiceManager.Modules.LoadedModules)
					module.SetupUI();
				RegisterCommandHandlers();
				foreach (IModule module in ServiceManager.Modules.LoadedModules)
					module.Attach();
			}
			catch (MessageException ex)
			{
				ServiceManager.Messages.ShowError(null, ex.Message);
				return 1;
			}

			((CommandBarService)ServiceManager.CommandBars).Build(MainForm.MainMenu, MainForm.ToolBars);
			MainForm.Load += MainForm_Load;
			MainForm.FormClosing += MainForm_FormClosing;
			MainForm.FormClosed += delegate { OnBeforeIdeClosed(); };
			Application.Idle += Application_Idle;
			// An exception that a window's event handler lets through goes where the shell's other errors go.
			Application.ThreadException += Application_ThreadException;
			try
			{
				Application.Run(MainForm);
			}
			finally
			{
				Application.Idle -= Application_Idle;
				Application.ThreadException -= Application_ThreadException;
			}
			return 0;
		}

		static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			ServiceManager.HandleException(sender, e.Exception);
		}

		/// <summary>
		/// The provider of the first argument when it is a switch that a loaded module serves.
		/// </summary>
		ICommandLineProvider FindCommandLineProvider()
		{
			if (CommandLine == null || CommandLine.Count == 0 || !CommandLine[0].StartsWith("/", StringComparison.Ordinal))
				return null;
			foreach (ICommandLineSupport module in ServiceManager.Modules.LoadedModules.OfType<ICommandLineSupport>())
				try
				{
					return module.GetCommandLineProvider(CommandLine[0].Substring(1));
				}
				catch (ArgumentException)
				{
				}
			return null;
		}

		void Application_Idle(object sender, EventArgs e)
		{
			if (!firstIdleDone)
			{
				firstIdleDone = true;
				try
				{
					OnFirstIdle();
				}
				catch (Exception ex)
				{
					ServiceManager.HandleException(this, ex);
				}
			}
			((CommandBarService)ServiceManager.CommandBars).UpdateItems();
		}

		protected virtual void CheckIntegrity()
		{
		}

		/// <summary>
		/// Makes the shell's own services and root registrations.
		/// </summary>
		protected virtual void InitializeBaseServices()
		{
			ServiceManager.AddServiceFactory<ICommandService>(() => new CommandService());
			ServiceManager.AddServiceFactory<ICommandBarService>(() => new CommandBarService());
			ServiceManager.AddServiceFactory<IOptionService>(() => new OptionService());
			ServiceManager.AddServiceFactory<IWaitService>(() => new WaitService());
			ServiceManager.AddServiceFactory<IImageService>(() => new ImageService());
			ServiceManager.AddServiceFactory<IWindowService>(() => new WindowService(this));
			ServiceManager.AddServiceFactory<ITextEditorService>(() => new TextEditorService());
			ServiceManager.AddServiceFactory<Interfaces.IUIContextsService>(() => new Interfaces.UIContextsService());
			ServiceManager.AddServiceFactory<IErrorReportService>(() => new ErrorReportService());
			ServiceManager.AddServiceFactory<IDocumentService>(() => new DocumentService());
			ServiceManager.AddServiceFactory<IUIShell>(() => new UIShell(this));
			ServiceManager.AddServiceFactory<IOutputService>(() => new OutputService());
			ServiceManager.AddServiceFactory<IErrorListService>(() => new ErrorListService());
			ServiceManager.AddServiceFactory<Devart.SytaTor.IDataViewService>(() => new Devart.SytaTor.DataViewService());
			ServiceManager.AddServiceFactory<IExplorerService>(() =>
			{
				IToolWindow explorer = ServiceManager.Windows.FindToolWindow(ToolWindows.Explorer);
				return explorer == null ? null : explorer.HostedControl;
			});
			ServiceManager.AddServiceFactory<IStatusBarService>(() => new StatusBarService(this));
			ServiceManager.RootContainer.Register(typeof(ServerListProvider), typeof(IServerListProvider), null, true);
		}

		protected virtual void OnFirstIdle()
		{
		}

		protected internal void RegisterObjectWithGuid(Guid id, Func<object> create)
		{
			objectsWithGuid[id] = create;
		}

		internal Func<object> FindObjectWithGuid(Guid id)
		{
			Func<object> create;
			objectsWithGuid.TryGetValue(id, out create);
			return create;
		}

		/// <summary>
		/// The start page shows the control that the product registers in the root container as
		/// the IToolWindowControl named "StartPage".
		/// </summary>
		protected virtual void RegisterObjectsWithGuid()
		{
			if (ServiceManager.GetService<Devart.SytaTor.IDataConnectionService>() != null)
				RegisterObjectWithGuid(ToolWindows.Explorer, () => new DatabaseExplorer());
			RegisterObjectWithGuid(ErrorListService.WindowId, () => new ErrorListWindow());
			if (ServiceManager.Container.IsRegistered<IToolWindowControl>("StartPage"))
				RegisterObjectWithGuid(ShellToolWindows.StartPage, () => ServiceManager.Container.Resolve(typeof(IToolWindowControl), "StartPage", null));
		}

		/// <summary>
		/// The tool window activated when the main window opens.
		/// </summary>
		protected virtual IToolWindow GetInitialToolWindow()
		{
			return ServiceManager.Windows.FindToolWindow(ToolWindows.Explorer);
		}

		/// <summary>
		/// Closes every tool window and shows the initial one again, as at the first start.
		/// </summary>
		protected virtual bool ResetWindowsLayout()
		{
			foreach (TabPage page in new List<TabPage>(MainForm.DocumentTabs.TabPages.Cast<TabPage>()))
				if (page.Tag is ToolWindow)
					((ToolWindow)page.Tag).Hide();
			IToolWindow initial = GetInitialToolWindow();
			if (initial != null)
				initial.Activate();
			return true;
		}

		protected virtual void MainForm_Load(object sender, EventArgs e)
		{
			IToolWindow initial = GetInitialToolWindow();
			if (initial != null)
				initial.Activate();
			ShowStatusBar();
			ServiceManager.Options.OptionsChanged += (s, args) => { if (args.OptionGroupId == "Shell") ShowStatusBar(); };
		}

		/// <summary>
		/// The status bar shows as the "Shell" option ShowStatusBar says.
		/// </summary>
		void ShowStatusBar()
		{
			object show = ServiceManager.Options.GetValue("Shell", "ShowStatusBar");
			MainForm.StatusBar.Visible = !(show is bool) || (bool)show;
		}

		void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			bool cancel = false;
			// Each modified document asks to be saved, as closing its tab does; Cancel keeps the
			// program open.
			foreach (IDocument document in ServiceManager.Documents.Where(d => d.Modified && d.Window is DocumentWindow).ToList())
				if (!((DocumentWindow)document.Window).Close())
				{
					e.Cancel = true;
					return;
				}
			try
			{
				if (IdeClosing != null)
					IdeClosing(ref cancel);
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(this, ex);
			}
			e.Cancel = cancel;
		}

		protected virtual void OnBeforeIdeClosed()
		{
			try
			{
				if (ModulesUnloading != null)
					ModulesUnloading();
			}
			catch (OperationAbortedException)
			{
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(this, ex);
			}
			foreach (IModule module in ServiceManager.Modules.LoadedModules)
				module.Detach();
		}

		/// <summary>
		/// Opens a file in the document that the modules' document factories (their service
		/// IDocumentFactory) make for it; an open one is brought forward.
		/// </summary>
		public virtual bool OpenFile(string fileName, string view)
		{
			if (!File.Exists(fileName))
			{
				ServiceManager.Messages.ShowError(null, string.Format(SR.FileNotFound, fileName));
				return false;
			}
			IDocument document;
			try
			{
				document = ServiceManager.Documents.CreateDocument(fileName, view, Guid.Empty, false, null, null);
			}
			catch (OperationAbortedException)
			{
				return false;
			}
			catch (Exception ex)
			{
				ServiceManager.Messages.ShowError(null, ex);
				return false;
			}
			if (document != null)
				return ServiceManager.Windows.CreateDocumentWindow(document) != null;
			ServiceManager.Messages.ShowError(null, string.Format(SR.CannotOpenFile, fileName));
			return false;
		}

		/// <summary>
		/// The window of a document, made on a tab of the main window (showing the view named)
		/// when it has none yet; the document is then one of the open documents.
		/// </summary>
		internal IDocumentWindow OpenDocument(IDocument document, string view)
		{
			IDocumentWindow window = document.Window;
			if (window == null)
			{
				window = ServiceManager.Windows.CreateDocumentWindow(document);
				IDocumentView shown = ((Document)document).Views.FirstOrDefault(v => v.Name == view);
				if (shown != null)
					window.ActiveView = shown;
			}
			return window;
		}

		/// <summary>
		/// No licence key exists for the product, so no product counts as registered.
		/// </summary>
		protected virtual bool IsRegisteredProduct(IProductInfo productInfo)
		{
			return false;
		}

		public virtual IOptionGroup CreateOptionGroup(string id)
		{
			if (id.Equals("Shell", StringComparison.OrdinalIgnoreCase))
				return new StudioShellOptionGroup();
			if (id.Equals("RestoreDocuments", StringComparison.OrdinalIgnoreCase))
				return new RestoreDocumentsOptionGroup();
			if (id.Equals("DataEditor", StringComparison.OrdinalIgnoreCase))
				return new Devart.SytaTor.DataEditorOptionGroup();
			return null;
		}

		/// <summary>
		/// Environment > General's part for the "Shell" option CheckUpdatesOnStartup.
		/// </summary>
		public virtual IOptionPage CreateOptionPage(string id)
		{
			if (id.Equals("EnvUpdates", StringComparison.OrdinalIgnoreCase))
				return new GeneralOptions.GeneralOptionsControl();
			return null;
		}

		/// <summary>
		/// The main menu, its File, View, Tools, Window and Help menus, the Standard toolbar and the
		/// shell's own commands.
		/// </summary>
		public virtual void SetupUI()
		{
			ICommandService commands = ServiceManager.Commands;
			ICommandBarService bars = ServiceManager.CommandBars;
			commands.RegisterCommandGroup("Standard", Guid.Empty);
			bars.AddCommandBar(CommandBarType.Menu, CommandBarService.MainMenu, null, null, 0, true);
			bars.AddCommandBar(CommandBarType.Menu, "CRFileMenu", SR.FileMenu, CommandBarService.MainMenu, 100, true);
			bars.AddCommandBar(CommandBarType.Popup, "CRFileNew", SR.NewMenu, "CRFileMenu", 100, true);
			bars.AddCommandBar(CommandBarType.Menu, "CREditMenu", SR.EditMenu, CommandBarService.MainMenu, 200, true);
			bars.AddCommandBar(CommandBarType.Menu, "CRViewMenu", SR.ViewMenu, CommandBarService.MainMenu, 300, true);
			bars.AddCommandBar(CommandBarType.Popup, "CRViewOtherWindowsMenu", SR.OtherWindowsMenu, "CRViewMenu", 2000, true);
			bars.AddCommandBar(CommandBarType.Menu, "CRToolsMenu", SR.ToolsMenu, CommandBarService.MainMenu, 1800, true);
			bars.AddCommandBar(CommandBarType.Menu, "CRWindowMenu", SR.WindowMenu, CommandBarService.MainMenu, 1900, true);
			bars.AddCommandBar(CommandBarType.Menu, "CRHelpMenu", SR.HelpMenu, CommandBarService.MainMenu, 2000, true);
			bars.AddCommandBar(CommandBarType.Toolbar, "ToolbarStandard", SR.StandardToolbar, null, 10, true);

			commands.AddCommand("Open", "Standard", "File", SR.OpenCmdText, SR.OpenCmdToolTip, 1005);
			commands.AddCommand("Save", "Standard", "File", SR.SaveCmdText, SR.SaveCmdText, -1);
			commands.AddCommand("SaveAll", "Standard", "File", SR.SaveAllCmdText, SR.SaveAllCmdText, -1);
			commands.AddCommand("Cut", "Standard", "Edit", SR.CutCmdText, SR.CutCmdText, -1);
			commands.AddCommand("Copy", "Standard", "Edit", SR.CopyCmdText, SR.CopyCmdText, -1);
			commands.AddCommand("Paste", "Standard", "Edit", SR.PasteCmdText, SR.PasteCmdText, -1);
			commands.AddCommand("Undo", "Standard", "Edit", SR.UndoCmdText, SR.UndoCmdText, -1);
			commands.AddCommand("Redo", "Standard", "Edit", SR.RedoCmdText, SR.RedoCmdText, -1);
			commands.AddCommand("Exit", "Standard", "File", SR.ExitCmdText, SR.ExitCmdText, -1);
			commands.AddCommand("ShowStartPage", "Standard", "View", SR.ShowStartPageCmdText, SR.ShowStartPageCmdText, -1);
			commands.AddCommand("ShowExplorer", "Standard", "View", SR.DatabaseExplorerCmdText, SR.DatabaseExplorerCaption, -1);
			commands.AddCommand("ResetWindowLayout", "Standard", "Window", SR.ResetWindowLayoutCmdText, SR.ResetWindowLayoutCmdText, -1);
			commands.AddCommand("ShowContents", "Standard", "Help", SR.ShowContentsCmdText, SR.ShowContentsCmdText, -1);
			commands.AddCommand("Feedback", "Standard", "Help", SR.FeedbackCmdText, SR.FeedbackCmdText, -1);
			commands.AddCommand("SuggestFeature", "Standard", "Help", SR.SuggestFeatureCmdText, SR.SuggestFeatureCmdText, -1);
			commands.AddCommand("CheckUpdates", "Standard", "Help", SR.CheckUpdatesCmdText, SR.CheckUpdatesCmdText, -1);
			commands.AddCommand("About", "Standard", "Help", SR.AboutCmdText, SR.AboutCmdText, -1);
			commands.AddCommand("Options", "Standard", "Tools", SR.OptionsCmdText, SR.OptionsCmdText, -1);

			bars.AddBarControl(CommandBarControlType.Button, "Open", "Standard", "CRFileMenu", 1010);
			bars.AddBarControl(CommandBarControlType.Button, "Save", "Standard", "CRFileMenu", 1020);
			bars.AddBarControl(CommandBarControlType.Button, "Exit", "Standard", "CRFileMenu", 9010);
			bars.AddBarControl(CommandBarControlType.Button, "ShowStartPage", "Standard", "CRViewMenu", 900);
			bars.AddBarControl(CommandBarControlType.Button, "ShowExplorer", "Standard", "CRViewMenu", 1010);
			bars.AddBarControl(CommandBarControlType.Button, "ResetWindowLayout", "Standard", "CRWindowMenu", 1010);
			bars.AddBarControl(CommandBarControlType.Button, "CheckUpdates", "Standard", "CRHelpMenu", 3030);
			bars.AddBarControl(CommandBarControlType.Button, "About", "Standard", "CRHelpMenu", 9010);
			bars.AddBarControl(CommandBarControlType.Button, "Options", "Standard", "CRToolsMenu", 9010);
			bars.AddBarControl(CommandBarControlType.Button, "Open", "Standard", "ToolbarStandard", 1010, CommandBarItemFlags.ShowText);
		}

		protected virtual void RegisterCommandHandlers()
		{
			RegisterCommandHandlers("Open", "Standard", Open_Invoke, null);
			RegisterCommandHandlers("Save", "Standard", Save_Invoke, Save_Update);
			RegisterCommandHandlers("SaveAll", "Standard", SaveAll_Invoke, SaveAll_Update);
			RegisterCommandHandlers("Cut", "Standard", delegate { ActiveTextEditor.Cut(); }, Cut_Update);
			RegisterCommandHandlers("Copy", "Standard", delegate { ActiveTextEditor.Copy(); }, Copy_Update);
			RegisterCommandHandlers("Paste", "Standard", delegate { ActiveTextEditor.Paste(); }, Paste_Update);
			RegisterCommandHandlers("Undo", "Standard", delegate { ActiveUndoManager.Undo(); }, Undo_Update);
			RegisterCommandHandlers("Redo", "Standard", delegate { ActiveUndoManager.Redo(); }, Redo_Update);
			RegisterCommandHandlers("Exit", "Standard", delegate { MainForm.Close(); }, null);
			RegisterCommandHandlers("ShowStartPage", "Standard", ShowStartPage_Invoke, ShowStartPage_Update);
			RegisterCommandHandlers("ShowExplorer", "Standard", delegate { ServiceManager.Windows.FindToolWindow(ToolWindows.Explorer).Activate(); }, ShowExplorer_Update);
			RegisterCommandHandlers("ResetWindowLayout", "Standard", delegate { ResetWindowsLayout(); }, null);
			// The Help menu's links of the product info, opened as the start page opens its links;
			// a suggestion goes to the product's feedback page, the only one the product info gives.
			RegisterCommandHandlers("ShowContents", "Standard", delegate { MiscUtils.OpenLinkNewWindow(ProductInfo.GetString(ProductInfoString.DocumentationUrl)); }, null);
			RegisterCommandHandlers("Feedback", "Standard", delegate { MiscUtils.OpenLinkNewWindow(ProductInfo.GetString(ProductInfoString.FeedbackUrl)); }, null);
			RegisterCommandHandlers("SuggestFeature", "Standard", delegate { MiscUtils.OpenLinkNewWindow(ProductInfo.GetString(ProductInfoString.FeedbackUrl)); }, null);
			RegisterCommandHandlers("CheckUpdates", "Standard", delegate { UpdateHelper.CheckUpdates(ProductInfo); }, CheckUpdates_Update);
			RegisterCommandHandlers("About", "Standard", About_Invoke, null);
			RegisterCommandHandlers("Options", "Standard", delegate
			{
				using (OptionsForm form = new OptionsForm())
					form.ShowDialog(MainForm);
			}, null);
		}

		protected virtual void CheckUpdates_Update(ICommand command, ref CommandStatus status, object instance)
		{
			command.Visible = command.Enabled = true;
		}

		void Open_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog { Filter = SR.OpenFileFilter })
				if (dialog.ShowDialog(MainForm) == DialogResult.OK && !OpenFile(dialog.FileName, null))
					status = CommandStatus.Fail;
		}

		/// <summary>
		/// Saves the active document (a new one asks for its file).
		/// </summary>
		void Save_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			Save(((IDocumentWindow)ServiceManager.Windows.ActiveWindow).Document);
		}

		/// <summary>
		/// Saves the document (a new one asks for its file) and lists its file among the recent ones.
		/// </summary>
		static void Save(IDocument document)
		{
			if (document.Save())
				((DocumentService)ServiceManager.Documents).AddRecentFile(document.Moniker);
		}

		void Save_Update(ICommand command, ref CommandStatus status, object instance)
		{
			command.Visible = true;
			command.Enabled = ServiceManager.Windows.ActiveWindow is IDocumentWindow;
		}

		/// <summary>
		/// Saves each modified document of a window as Save does the active one.
		/// </summary>
		void SaveAll_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			foreach (IDocument document in ServiceManager.Documents.Where(d => d.Modified && d.Window != null).ToList())
				Save(document);
		}

		void SaveAll_Update(ICommand command, ref CommandStatus status, object instance)
		{
			command.Visible = true;
			command.Enabled = ServiceManager.Documents.Any(d => d.Modified && d.Window != null);
		}

		/// <summary>
		/// The text editor of the active document while its window shows it.
		/// </summary>
		static CodeEditor ActiveTextEditor
		{
			get
			{
				IDocumentWindow window = ServiceManager.Windows.ActiveWindow as IDocumentWindow;
				return window == null || window.ActiveView == null ? null : window.ActiveView.Control as CodeEditor;
			}
		}

		/// <summary>
		/// The undo of the active document (its text editor's while it shows its text).
		/// </summary>
		static IUndoManager ActiveUndoManager
		{
			get
			{
				IDocumentWindow window = ServiceManager.Windows.ActiveWindow as IDocumentWindow;
				return window == null || !(window.Document is Document) ? null : ((Document)window.Document).UndoManager as IUndoManager;
			}
		}

		void Cut_Update(ICommand command, ref CommandStatus status, object instance)
		{
			CodeEditor editor = ActiveTextEditor;
			command.Visible = true;
			command.Enabled = editor != null && !editor.ReadOnly && editor.SelectionLength > 0;
		}

		void Copy_Update(ICommand command, ref CommandStatus status, object instance)
		{
			CodeEditor editor = ActiveTextEditor;
			command.Visible = true;
			command.Enabled = editor != null && editor.SelectionLength > 0;
		}

		void Paste_Update(ICommand command, ref CommandStatus status, object instance)
		{
			CodeEditor editor = ActiveTextEditor;
			command.Visible = true;
			command.Enabled = editor != null && !editor.ReadOnly && Clipboard.ContainsText();
		}

		void Undo_Update(ICommand command, ref CommandStatus status, object instance)
		{
			IUndoManager undo = ActiveUndoManager;
			command.Visible = true;
			command.Enabled = undo != null && undo.CanUndo;
		}

		void Redo_Update(ICommand command, ref CommandStatus status, object instance)
		{
			IUndoManager undo = ActiveUndoManager;
			command.Visible = true;
			command.Enabled = undo != null && undo.CanRedo;
		}

		void ShowExplorer_Update(ICommand command, ref CommandStatus status, object instance)
		{
			command.Visible = command.Enabled = ServiceManager.Windows.FindToolWindow(ToolWindows.Explorer) != null;
		}

		void ShowStartPage_Update(ICommand command, ref CommandStatus status, object instance)
		{
			command.Visible = true;
			command.Enabled = ServiceManager.Windows.FindToolWindow(ShellToolWindows.StartPage) != null;
		}

		void ShowStartPage_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			ServiceManager.Windows.FindToolWindow(ShellToolWindows.StartPage).Activate();
		}

		void About_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			MessageBox.Show(MainForm, string.Format(SR.AboutText, ProductInfo.GetString(ProductInfoString.FullProductName), ProductInfo.Version,
				ProductInfo.GetString(ProductInfoString.Copyrights)), SR.AboutCmdText.Replace("&", string.Empty));
		}
	}
}
