using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace Devart.Shell
{
	public delegate void ServiceCreatedEventHandler(Guid serviceId, object service);

	/// <summary>
	/// The program's services. A service is created once, on first request, by the shell's own
	/// factories or else by the first module that supplies it, and kept.
	/// </summary>
	public static class ServiceManager
	{
		static readonly Dictionary<Guid, object> services = new Dictionary<Guid, object>();
		static readonly Dictionary<Guid, Func<object>> factories = new Dictionary<Guid, Func<object>>();
		static readonly DefaultIocContainer container = new DefaultIocContainer();

		public static event ServiceCreatedEventHandler ServiceCreated;

		static IShell shell;

		/// <summary>
		/// The program's shell; a new shell (a second run in one process) starts without the
		/// services and the main-thread control of the one before.
		/// </summary>
		public static IShell Shell
		{
			get { return shell; }
			internal set
			{
				shell = value;
				services.Clear();
				marshalingControl = null;
			}
		}

		public static IIocContainer Container
		{
			get { return container; }
		}

		internal static DefaultIocContainer RootContainer
		{
			get { return container; }
		}

		/// <summary>
		/// The child container of the root kept under the id (a provider's, a module's).
		/// </summary>
		public static IIocContainer GetContainer(Guid id)
		{
			return container[id];
		}

		public static IModuleService Modules { get { return GetService<IModuleService>(); } }

		public static ICommandService Commands { get { return GetService<ICommandService>(); } }

		public static ICommandBarService CommandBars { get { return GetService<ICommandBarService>(); } }

		public static IWindowService Windows { get { return GetService<IWindowService>(); } }

		public static IOptionService Options { get { return GetService<IOptionService>(); } }

		public static IMessageService Messages { get { return GetService<IMessageService>(); } }

		public static IWaitService Wait { get { return GetService<IWaitService>(); } }

		public static IImageService Images { get { return GetService<IImageService>(); } }

		public static IVisualStyleService VisualStyle { get { return TryGetService<IVisualStyleService>(); } }

		public static ITextEditorService TextEditors { get { return GetService<ITextEditorService>(); } }

		public static IDocumentService Documents { get { return GetService<IDocumentService>(); } }

		public static IOutputService Output { get { return GetService<IOutputService>(); } }

		public static IPropertyBrowserService PropertyBrowser { get { return GetService<IPropertyBrowserService>(); } }

		public static IStatusBarService StatusBar { get { return GetService<IStatusBarService>(); } }

		public static IUIShell UIShell { get { return GetService<IUIShell>(); } }

		public static IErrorListService ErrorList { get { return GetService<IErrorListService>(); } }

		public static IDebuggerService Debugger { get { return GetService<IDebuggerService>(); } }

		/// <summary>
		/// The main window; null before the shell makes it.
		/// </summary>
		public static IWin32Window MainWindow
		{
			get { return Shell is Studio.StudioShell ? ((Studio.StudioShell)Shell).MainForm : null; }
		}

		public static CultureInfo CultureInfo
		{
			get { return Shell != null ? Shell.LocaleInfo : CultureInfo.CurrentUICulture; }
		}

		/// <summary>
		/// Makes the shell's own factory the source of a service.
		/// </summary>
		internal static void AddServiceFactory<T>(Func<object> factory)
		{
			factories[typeof(T).GUID] = factory;
		}

		public static T GetService<T>() where T : class
		{
			return GetService(typeof(T)) as T;
		}

		/// <summary>
		/// The service of the given type, made once and kept; null where no one supplies it.
		/// </summary>
		public static object GetService(Type serviceType)
		{
			Guid id = serviceType.GUID;
			object service;
			if (services.TryGetValue(id, out service))
				return service;

			Func<object> factory;
			if (factories.TryGetValue(id, out factory))
				service = factory();
			else if (factories.ContainsKey(typeof(IModuleService).GUID))
				foreach (IModule module in Modules.LoadedModules)
				{
					service = module.GetService(id);
					if (service != null)
						break;
				}

			if (service == null)
				return null;
			services[id] = service;
			if (ServiceCreated != null)
				ServiceCreated(id, service);
			return service;
		}

		/// <summary>
		/// True when the service exists already.
		/// </summary>
		public static bool IsServiceLoaded(Type serviceType)
		{
			return services.ContainsKey(serviceType.GUID);
		}

		public static bool IsServiceLoaded<T>() where T : class
		{
			return IsServiceLoaded(typeof(T));
		}

		/// <summary>
		/// A service that exists already; nothing is created (for use while shutting down).
		/// </summary>
		public static T TryGetService<T>() where T : class
		{
			object service;
			services.TryGetValue(typeof(T).GUID, out service);
			return service as T;
		}

		static readonly AsyncOperationService asyncOperations = new AsyncOperationService();
		static readonly HelpService help = new HelpService();

		public static HelpService Help
		{
			get { return help; }
		}

		public static FeatureService Features { get; } = new FeatureService();
		static Control marshalingControl;

		public static AsyncOperationService AsyncOperations
		{
			get { return asyncOperations; }
		}

		/// <summary>
		/// A control of the main thread, through which other threads reach the user interface;
		/// made by the first caller, which the shell is at its start.
		/// </summary>
		public static Control MarshalingControl
		{
			get
			{
				if (marshalingControl == null)
				{
					marshalingControl = new Control();
					marshalingControl.CreateControl();
				}
				return marshalingControl;
			}
		}

		/// <summary>
		/// HandleException on the main thread, from any thread.
		/// </summary>
		public static void HandleExceptionThreadSafe(object sender, Exception ex)
		{
			if (MarshalingControl.InvokeRequired)
				MarshalingControl.Invoke(new Action<object, Exception>(HandleException), sender, ex);
			else
				HandleException(sender, ex);
		}

		public static void TraceException(object sender, Exception ex)
		{
			Trace.WriteLine(string.Format("{0}: {1}", sender == null ? null : sender.GetType().Name, ex));
		}

		/// <summary>
		/// Shows an error to the user unless the user cancelled (OperationAbortedException) or an
		/// error handler suppresses it: a MessageException, or one that a handler takes as a
		/// message exception, by its message (the handler's own, if it gives one); any other
		/// exception with the error report of it. After a fatal exception the program ends.
		/// </summary>
		public static void HandleException(object sender, Exception ex)
		{
			TraceException(sender, ex);
			if (ex is OperationAbortedException)
				return;
			IErrorReportService reports = GetService<IErrorReportService>();
			if (reports != null && reports.ShouldSuppressException(sender, ex))
				return;
			IMessageService messages = GetService<IMessageService>();
			string message = ex.Message;
			if (ex is MessageException || reports != null && reports.IsMessageException(sender, ex, out message))
			{
				if (messages != null && message != null)
					messages.ShowError(null, message);
				return;
			}
			if (messages != null)
				messages.ShowError(null, reports != null ? reports.CreateReport(sender, ex) : ex.ToString());
			if (reports != null && reports.IsFatalException(sender, ex))
				Application.Exit();
		}
	}
}
