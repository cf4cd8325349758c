/*
 * Customizes the studio shell host through overrides of StudioShell. It covers startup checks,
 * service setup, first-idle startup behaviour, registration of commands, toolbars and the outline
 * window, option groups and pages, and window layout. The "Shell" option group is created lazily
 * and cached in sytaTorOptions, so CreateOptionGroup returns that same instance each time.
 * OnFirstIdle reads and may rewrite that group's StartupAction. The NewObject commands are gated
 * by one condition, the ObjectEditors feature plus IsCommandAllowed, and SetupUI and
 * RegisterCommandHandlers both check it.
 */
namespace Devart.SytaTor.Studio
{
	using System;
	using System.IO;
    using System.Reflection;
	using System.Text;
	using System.Windows.Forms;

	using Microsoft.Win32;

	using Devart.Common;
	using Devart.Shell;
	using Devart.Shell.Common;
	using Devart.Shell.Common.Utils;
	using Devart.Shell.Studio;

	using IocContainer = Devart.Shell.IocContainerExtentions;

	internal class SytaTorShell : StudioShell
	{
		/// <summary>
		/// Cleared when the main form loads and set just before the IDE closes.
		/// </summary>
		bool closed;
		SytaTorShellOptionGroup sytaTorOptions;

		public SytaTorShell(StudioInitParameters parameters) : base(parameters)
		{
		}

		/// <summary>
		/// Builds fresh parameters for the given product with settings management turned off and
		/// document categories turned on.
		/// </summary>
		public static StudioInitParameters CreateParameters(IProductInfo productInfo)
		{
            StudioInitParameters parameters = new StudioInitParameters(productInfo);
			parameters.Features.SettingsManagment = false;
			parameters.Features.DocumentCategories = true;
			return parameters;
		}

		/// <summary>
		/// Appending 0 yields "RecentProject0", the first recent-project entry. The command runs
		/// only if it exists, updates to Valid and is enabled. The wait indicator stops in finally
		/// even if the invoke throws.
		/// </summary>
		protected virtual void LoadLastProject()
		{
			ServiceManager.Wait.Start();
			try
			{
				var commands = ServiceManager.Commands;
				var command = commands.FindCommand("RecentProject" + 0, "Project");
				if (command != null && commands.UpdateCommand(command, null) == CommandStatus.Valid && command.Enabled)
					commands.InvokeCommand(command, null);
			}
			finally
			{
				ServiceManager.Wait.Stop();
			}
		}

		protected virtual SytaTorShellOptionGroup CreateShellOptionGroup()
		{
			return new SytaTorShellOptionGroup();
		}

		/// <summary>
		/// Opens the Options subkey under the shell's local-machine registry root read-only. An
		/// exception while opening is traced and treated like a missing key, and a missing key
		/// aborts startup with a MessageException.
		/// </summary>
		protected override void CheckIntegrity()
		{
			RegistryKey resource = null;
			try
			{
				resource = Registry.LocalMachine.OpenSubKey(ServiceManager.Shell.GetRegistryRoot(RegistryHive.LocalMachine) + "Options\\", false);
			}
			catch (Exception ex)
			{
				ServiceManager.TraceException(this, ex);
			}

			if (resource == null)
				throw new MessageException(ErrorsRes.AppStartupFailed);
		}

		/// <summary>
		/// Ends the process with exit code 0 when no text editor service exists after base setup.
		/// It then subscribes a one-shot handler that adjusts the property browser once that
		/// service is created.
		/// </summary>
		protected override void InitializeBaseServices()
		{
			base.InitializeBaseServices();
			if (ServiceManager.GetService<ITextEditorService>() == null)
			{
				ServiceManager.Messages.ShowError(null, SR.CriticalModuleFailed);
				UnsafeNativeMethods.TerminateProcess(UnsafeNativeMethods.GetCurrentProcess(), 0);
			}

			ServiceManager.ServiceCreated += ServiceManager_ServiceCreated;
		}

		protected override void OnFirstIdle()
		{
			// When the product info type comes from a different assembly than this shell, the
			// trial form is shown and the process is terminated.
			if (ProductInfo.GetType().Assembly != GetType().Assembly)
			{
				TrialForm.Show(ProductInfo, 0, 0);
				UnsafeNativeMethods.TerminateProcess(UnsafeNativeMethods.GetCurrentProcess(), 0);
			}

			StartupAction action = (StartupAction)ServiceManager.Options.GetValue("Shell", "StartupAction");
			if (action == StartupAction.ShowStartupPage)
			{
				IToolWindow iShellToolWindow = ServiceManager.Windows.FindToolWindow(ShellToolWindows.StartPage);
				if (iShellToolWindow != null)
				{
					iShellToolWindow.Tabbed = true;
					iShellToolWindow.Activate();
				}
			}

			// open specified files
			if (FilesToOpen != null && FilesToOpen.Count > 0)
			{
				// Each file that fails to open calls ValidateLaysense(-1) when the product info
				// implements ILaysenseInfo.
				action = StartupAction.ShowEmptyEnvironment;
				foreach (string fileName in FilesToOpen)
					if (!OpenFile(fileName, null))
					{
						ILaysenseInfo linfo = ProductInfo as ILaysenseInfo;
						if (linfo != null)
							linfo.ValidateLaysense(-1);
					}
			}
			else
			{
				bool done = false;
				// Each pass calls ValidateLaysense(-1) unless the action is a data or schema
				// comparison. Actions with no case, such as ShowStartupPage or
				// ShowSchemaComparison, are replaced by the option's default, saved, and retried.
				// Example: stored ShowSchemaComparison with default ShowStartupPage. Pass one
				// switches to ShowStartupPage and saves it. Pass two finds the default equal to
				// the action and ends.
				while (!done)
				{
					if (action != StartupAction.ShowDataComparison && action != StartupAction.ShowSchemaComparison)
					{
						ILaysenseInfo linfo = ProductInfo as ILaysenseInfo;
						if (linfo != null)
							linfo.ValidateLaysense(-1);
					}

					switch (action)
					{
						case StartupAction.ShowEmptyEnvironment:
							done = true;
							break;

						case StartupAction.LoadLastProject:
							if (ServiceManager.Modules.IsModuleRegistered(CommonModules.ProjectsGuid))
								LoadLastProject();
							done = true;
							break;

						case StartupAction.CreateNewSql:
							ServiceManager.Wait.Start();
							try
							{
								ServiceManager.Commands.InvokeCommand("NewSql", "Standard", null);
							}
							finally
							{
								ServiceManager.Wait.Stop();
							}

							done = true;
							break;

						case StartupAction.CreateNewQuery:
							ServiceManager.Wait.Start();
							try
							{
								ServiceManager.Commands.InvokeCommand("NewQuery", "Standard", null);
							}
							finally
							{
								ServiceManager.Wait.Stop();
							}

							done = true;
							break;

						case StartupAction.ShowDataComparison:
							ServiceManager.Wait.Start();
							try
							{
								ServiceManager.Commands.InvokeCommand("DataComparison", CompareCommandGroup, null);
							}
							finally
							{
								ServiceManager.Wait.Stop();
							}

							done = true;
							break;

						default:
                        {
				            StartupAction defaultValue = (StartupAction)ServiceManager.Options.GetDefaultValue("Shell", "StartupAction");
				            if (defaultValue == action)
				            {
					            done = true;
					            // This break leaves only the switch; done ends the loop.
					            break;
				            }
				            action = defaultValue;
				            ServiceManager.Options.SetValue("Shell", "StartupAction", action);
				            break;
                        }
					}
				}
			}

			// Runs after either branch: servers are scanned, then the OnAfterFirstIdle hook fires.
			IocContainer.Resolve<IServerListProvider>(ServiceManager.Container).ScanServers(null);

			OnAfterFirstIdle();
		}

		/// <summary>
		/// Group used when invoking the DataComparison command at startup; subclasses may name
		/// another group.
		/// </summary>
		protected virtual string CompareCommandGroup
		{
			get
			{
				return "DatabaseCompare";
			}
		}

		IOptionGroup ShellOptions
		{
			get
			{
				if (sytaTorOptions == null)
					sytaTorOptions = CreateShellOptionGroup();

				return sytaTorOptions;
			}
		}

		protected virtual void OnAfterFirstIdle()
		{
		}

		/// <summary>
		/// When a start page exists, it is made visible without auto-hide. The result is null if
		/// the base chose the start page, otherwise the base's window.
		/// </summary>
		protected override IToolWindow GetInitialToolWindow()
		{
			IToolWindow result = base.GetInitialToolWindow();

			IStudioToolWindow startPage = ServiceManager.Windows.FindToolWindow(ShellToolWindows.StartPage) as IStudioToolWindow;

			if (startPage != null)
			{
				startPage.Visibility = WindowVisibility.VisibleWithoutAutoHide;
				return startPage == result ? null : result;
			}

			return result;
		}

		/// <summary>
		/// After a successful reset, the start page is reshown without activation, but only when
		/// the startup action is ShowStartupPage.
		/// </summary>
		protected override bool ResetWindowsLayout()
		{
			bool result = base.ResetWindowsLayout();
			if (result)
				if ((StartupAction)ServiceManager.Options.GetValue("Shell", "StartupAction") == StartupAction.ShowStartupPage)
				{
					IToolWindow startPage = ServiceManager.Windows.FindToolWindow(ShellToolWindows.StartPage);
					if (startPage != null)
						startPage.ShowNoActivate();
				}

			return result;
		}

		public override void SetupUI()
		{
			base.SetupUI();
			SytaTorStudioUI.SetupUI();
			// Adds NewObject, NewObjectNew and an untitled NewObjectPopup. NewObjectNew becomes a
			// button on CRDatabaseMenu. NewObject becomes a drop-down on the standard toolbar tied
			// to the PopupNewObject bar, which is then created and gets NewObject as its button.
			if (ServiceManager.Container.IsRegistered<IFeature>("ObjectEditors") && IsCommandAllowed("NewObject", "Standard"))
			{
				var commands = ServiceManager.Commands;
				var toolbars = ServiceManager.CommandBars;
				commands.AddCommand("NewObject", "Standard", "File",
					StudioSR.NewObjectCmdText, StudioSR.NewObjectCmdToolTip,
					1004, CommandBehaviour.DoForFrame);

				commands.AddCommand("NewObjectNew", "Standard", "File",
					SR.NewObjectNewCmdText, SR.NewObjectNewCmdToolTip,
					1004, CommandBehaviour.DoForFrame);
				commands.AddCommand("NewObjectPopup",
					"Standard", null, null, null, -1, CommandBehaviour.None);

				toolbars.AddBarControl(CommandBarControlType.Button, "NewObjectNew", "Standard", "CRDatabaseMenu", 120, null);
				toolbars.AddBarControl(CommandBarControlType.DropDown, "NewObject", "Standard",
					"ToolbarStandard", 530, "PopupNewObject");

				toolbars.AddCommandBar(
					CommandBarType.Popup, "PopupNewObject", null,
					null, 0, false, "NewObjectPopup", "Standard", Guid.Empty);
				toolbars.AddBarControl(CommandBarControlType.Button,
					"NewObject", "Standard",
					"PopupNewObject", 1010, null);
			}
		}

		protected override void RegisterCommandHandlers()
		{
			base.RegisterCommandHandlers();
			SytaTorStudioUI.RegisterCommandHandlers(this);
			// Same gate as SetupUI, so handlers exist only for commands that were added. Both
			// NewObject commands share the same handlers.
			if (ServiceManager.Container.IsRegistered<IFeature>("ObjectEditors") && IsCommandAllowed("NewObject", "Standard"))
			{
				RegisterCommandHandlers("NewObject", "Standard", NewObject_Invoke, NewObject_Update);
				RegisterCommandHandlers("NewObjectNew", "Standard", NewObject_Invoke, NewObject_Update);
			}

			((IFilterCommands)ServiceManager.Commands).AddCommandsFilter(new ShellCommandsFilter());

			// The DocumentOutline feature flag also controls outline window registration in
			// RegisterObjectsWithGuid.
			if (InitParameters.Features.DocumentOutline)
				RegisterCommandHandlers("SyncDocOutline", "Standard", 
						SyncDocOutline_Invoke, SyncDocOutline_Update);
		}

		protected override void RegisterObjectsWithGuid()
		{
			base.RegisterObjectsWithGuid();
			if (InitParameters.Features.DocumentOutline)
			{
				RegisterObjectWithGuid(ShellToolWindows.Outline, CreateOutlineWindowControl);
			}
		}

		public override IOptionPage CreateOptionPage(string id)
		{
			if (id == "EnvGeneral")
				return new AppEnvGeneralOptions();

			return base.CreateOptionPage(id);
		}

		/// <summary>
		/// Ids compare case-insensitively. "Shell" returns the cached group, while
		/// "RestoreDocuments" yields a new group on every call.
		/// </summary>
		public override IOptionGroup CreateOptionGroup(string id)
		{
			if (id.Equals("Shell", StringComparison.InvariantCultureIgnoreCase))
				return ShellOptions;

			if (id.Equals("RestoreDocuments", StringComparison.InvariantCultureIgnoreCase))
				return new SytaTorRestoreDocumentsOptionGroup();


			return base.CreateOptionGroup(id);
		}

		protected bool IsCommandAllowed(string commandName, string commandGroup)
		{
			// Any command whose name starts with NewObject, ignoring case, is allowed only when
			// IdeType is VisualStudio. Every other command is allowed.
			if (commandName.StartsWith("NewObject", StringComparison.OrdinalIgnoreCase))
				return ServiceManager.Shell.IdeType == IdeType.VisualStudio;

			return true;
		}

		protected override bool IsRegisteredProduct(IProductInfo productInfo)
		{
 			// Uses the edition of this shell's ProductInfo, not the argument. "Express" and
 			// "Russian" editions never count as registered.
 			var result = base.IsRegisteredProduct(productInfo);
			var product = this.ProductInfo.GetString(ProductInfoString.Edition);
 			result = result && product != "Express" && product != "Russian";
 			return result;
		}

		private object CreateOutlineWindowControl()
		{
			return new Devart.SytaTor.DocumentOutline.OutlineWindowControl();
		}

		protected override void MainForm_Load(object sender, EventArgs e)
		{
			closed = false;

			// When nothing is active, Explorer is activated, but only if it is visible, not
			// auto-hidden and not tabbed. This runs before the base load.
			if (ServiceManager.Windows != null && ServiceManager.Windows.ActiveWindow == null)
			{
				IToolWindow explorer = ServiceManager.Windows.FindToolWindow(ToolWindows.Explorer);
				if (explorer != null && explorer.Visible && !explorer.AutoHides && !explorer.Tabbed)
					ServiceManager.Windows.ActiveWindow = explorer;
			}

			base.MainForm_Load(sender, e);
		}

		protected override void OnBeforeIdeClosed()
		{
			closed = true;
			base.OnBeforeIdeClosed();
		}

		void ServiceManager_ServiceCreated(Guid serviceId, object service)
		{
			// Handles only the property browser service: it turns off descriptions and then
			// unsubscribes so it runs once.
			if (serviceId == typeof(IPropertyBrowserService).GUID)
			{
				ServiceManager.PropertyBrowser.AllowShowDescription = false;
				ServiceManager.ServiceCreated -= ServiceManager_ServiceCreated;
			}
		}

		protected override void CheckUpdates_Update(ICommand command, ref CommandStatus status, object instance)
		{
			command.Visible = true;
			// Always visible; disabled while an update check is already running.
			command.Enabled = !UpdateHelper.CheckUpdatesStarted;
		}

		/// <summary>
		/// Without a current connection, the user is asked and may add one. If there is still no
		/// connection, the method returns and status stays unchanged. Otherwise the object is
		/// created and status becomes Valid.
		/// </summary>
		static void NewObject_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			IDataConnection connection = SytaTorUtils.GetCurrentConnection(true);
			if (connection == null)
			{
				if (ServiceManager.Messages.AskQuestion(null, StudioSR.ConnectionRequired))
					connection = ServiceManager.GetService<IDataConnectionService>()
					.PromptAndAddConnection(Guid.Empty);

				if (connection == null)
					return;
			}

			connection.ConnectionSupport.CreateDatabaseObject();
			status = CommandStatus.Valid;
		}

		static void NewObject_Update(ICommand command, ref CommandStatus status, object instance)
		{
			command.Visible = true;
			command.Enabled = SytaTorUtils.GetCurrentConnection(true) != null;
			status = CommandStatus.Valid;
		}

		void SyncDocOutline_Update(ICommand command, ref CommandStatus status, object instance)
		{
			var frame = ServiceManager.Windows.ActiveWindow as IDocumentWindow;
			// The null-conditional yields false when the active window is not a document window,
			// so the command is both hidden and disabled unless the document supports outlining.
			command.Enabled = command.Visible = frame?.Document is IOutlinedDocument;
		}

		void SyncDocOutline_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			var outline = ServiceManager.Windows.FindToolWindow(ShellToolWindows.Outline);
			if (outline != null)
			{
				outline.Activate();
			}
		}
	}
}
