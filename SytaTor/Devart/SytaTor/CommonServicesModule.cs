/*
 * Plugs shared services into the shell as a module. Attach adds an error handler to the error
 * report service when that service exists, and builds a command target that several components
 * fill with handlers. SetupUI registers command groups and lets components add their commands and
 * bars, and the provider methods create services, option groups and option pages on request. The
 * ICommandTarget methods forward to the command target built in Attach, so Attach must run before
 * them; Detach removes the error handler but keeps the command target.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Devart.Shell;
using Devart.Shell.Controls;
using ErrorReporting;

namespace Devart.SytaTor
{
	/// <summary>
	/// Implements a module that provides common services for sytaTor products
	/// </summary>
	[GuidAttribute("C45F8674-34DE-456F-AF53-790ACC602C68")]
	public class CommonServicesModule : ICommandTarget, IModule, IOptionProvider
	{
		/// <summary>
		/// Created and filled with handlers in Attach and null before that, so any command call
		/// forwarded to it fails until Attach has run.
		/// </summary>
		private Devart.Shell.Utils.CommandTargetHelper target = null;
		/// <summary>
		/// Set only when Attach found an error report service; Detach reads it being non-null as
		/// the sign that there is a handler to remove.
		/// </summary>
		private ErrorHandler errorHandler = null;

		public CommonServicesModule()
		{
		}

		public virtual void Attach()
		{
			IErrorReportService service = ServiceManager.GetService<IErrorReportService>();
			if (service != null)
			{
				errorHandler = new ErrorHandler();
				service.AddErrorHandler(errorHandler);
			}

			// Each Attach builds a new helper. The three registration calls below add their
			// handlers to it, and later RegisterCommandHandlers calls add to the same helper.
			target = new Devart.Shell.Utils.CommandTargetHelper();
			CreateQForge.RegisterCommandHandlers(target);
			DataConnectionService.RegisterCommandHandlers(target);
			CommandRegistration.CommandRegistrar.BindCommandHandlers(target);
		}

		public virtual void Detach()
		{
			if (this.errorHandler != null)
			{
				// Looks the service up again rather than keeping it, and forgets the handler even
				// when the service is gone, so a second Detach does nothing.
				IErrorReportService rs = ServiceManager.TryGetService<IErrorReportService>();
				if (rs != null)
				{
					rs.RemoveErrorHandler(this.errorHandler);
				}
				this.errorHandler = null;
			}
		}

		/// <summary>
		/// The module provides no tool windows: every window id gives null.
		/// </summary>
		public virtual IToolWindowControl CreateToolWindowControl(Guid windowId)
		{
			return null;
		}

		public virtual void SetupUI()
		{
			ICommandService commandService = ServiceManager.Commands;
			// All three groups are registered under this module's own GUID, taken from its
			// GuidAttribute, before the calls below set up commands and bars.
			commandService.RegisterCommandGroup("SytaTor", typeof(CommonServicesModule).GUID);
			commandService.RegisterCommandGroup("Document", typeof(CommonServicesModule).GUID);
			commandService.RegisterCommandGroup("Language", typeof(CommonServicesModule).GUID);

			CreateQForge.SetupUI();
			OutputWindow.SetupUI();
			PropertyWindow.SetupUI();
			DataConnectionService.SetupUI();
			SytaTorStudioUI.AddCommonServicesBars();
			SytaTorStudioUI.AddDataConnectionBars();
			SqlDocumentCommands.AddCommands();
			SytaTorStudioUI.AddDocumentBars();
			ComparisonDocumentUI.SetupUI();
			CommandRegistration.CommandRegistrar.RegisterCommandsAndBars();
		}

		public object GetService(Guid serviceId)
		{
			// Each request builds a new object, so callers do not share one provider or connection
			// service; any other id gives null.
			if (serviceId == typeof(IDatabaseProviderService).GUID)
			{
				return new Provider();
			}
			else
				if (serviceId == typeof(IDataConnectionService).GUID)
			{
				return new DataConnectionService();
			}
			return null;
		}

		public virtual IOptionGroup CreateOptionGroup(string id)
		{
			// Matches the id case-insensitively; only the Document group is created here, and any
			// other id gives null.
			if(id.Equals("Document", StringComparison.InvariantCultureIgnoreCase))
			{
				return new DocumentOptionGroup();
			}
			else
			{
				return null;
			}
		}

		public virtual IOptionPage CreateOptionPage(string id)
		{
			// Option pages are matched by id case-insensitively; an unknown id gives null.
			if (id.Equals("EnvGeneral", StringComparison.InvariantCultureIgnoreCase))
			{
				return new EnvGeneralOptions();
			}
			else
				if (id.Equals("EnvOutput", StringComparison.InvariantCultureIgnoreCase))
			{
				return new EnvOutputOptions();
			}
			else
			{
				return null;
			}
		}

		public void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update)
		{
			this.target.RegisterCommandHandlers(commandName, commandGroup, invoke, update);
		}

		public CommandStatus UpdateCommand(ICommand command, object instance)
		{
			return this.target.UpdateCommand(command, instance);
		}

		public CommandStatus InvokeCommand(ICommand command, object instance)
		{
			return this.target.InvokeCommand(command, instance);
		}
	}
}
