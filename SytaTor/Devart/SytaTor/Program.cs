using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.SytaTor.StartPage;
using Devart.SytaTor.Studio;

namespace Devart.SytaTor
{
	/// <summary>
	/// The program's start: the product info, the shell, the IoC registrations and the modules.
	/// The command line is read from the environment, since SytaTor.com hands no arguments on;
	/// arguments that are not switches name files to open.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// The parts' IoC registrations, all into the PostgreSQL provider's container.
		/// </summary>
		static readonly IIocModuleRegistration[] Registrations =
		{
			new DbObjectModels.PostgreSql.IocModuleRegistration(),
			new Repository.PostgreSql.IocModuleRegistration(),
			new LanguageService.PostgreSql.IocModuleRegistration(),
			new DataEditor.PostgreSql.IocModuleRegistration(),
			new DbObjectModels.Controllers.PostgreSql.IocModuleRegistration(),
			new PostgreSql.PgSqlCompareIocModuleRegistration(),
			new PostgreSql.IocModuleRegistration()
		};

		/// <summary>
		/// The modules, loaded in this order by their [Guid].
		/// </summary>
		static readonly Type[] Modules = { typeof(CommonServicesModule), typeof(PostgreSql.PgSqlProviderModule), typeof(LanguageService.PostgreSql.PgSqlLanguageServiceModule), typeof(PostgreSql.PgSqlCompareModule) };

		/// <summary>
		/// A switch is "/name" or "/name:value"; "/tmp/a.sql", a path on Linux, is a file.
		/// </summary>
		static bool IsSwitch(string arg)
		{
			if (arg.Length < 2 || arg[0] != '/')
				return false;
			int colon = arg.IndexOf(':');
			return (colon < 0 ? arg.Substring(1) : arg.Substring(1, colon - 1)).IndexOfAny(new[] { '/', '\\', '.' }) < 0;
		}

		[STAThread]
		static int Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Also the exit code of SytaTor.com, which runs this Main and drops what it returns.
			return Environment.ExitCode = Start(new SytaTorShell(SytaTorShell.CreateParameters(new OracleDataCompareProductInfo())), Environment.GetCommandLineArgs());
		}

		/// <summary>
		/// Hands the files named in args (after the program's own name) to the shell, makes the
		/// start page, registrations and modules known and runs the shell until its main window
		/// closes.
		/// </summary>
		internal static int Start(SytaTorShell shell, string[] args)
		{
			shell.CommandLine = args.Skip(1).ToList();
			// The caption of the messages that the parts show with Application.SafeTopLevelCaptionFormat.
			Application.SafeTopLevelCaptionFormat = shell.ProductInfo.ProductName;
			for (int i = 1; i < args.Length; i++)
				if (!IsSwitch(args[i]))
					shell.FilesToOpen.Add(Path.GetFullPath(args[i]));

			ServiceManager.RootContainer.Register(typeof(StartPageControl), typeof(IToolWindowControl), "StartPage", true);
			IIocContainerBuilder provider = ServiceManager.RootContainer.CreateContainer(Constants.PgSqlProviderId);
			foreach (IIocModuleRegistration registration in Registrations)
				registration.Register(provider);
			foreach (Type module in Modules)
				ServiceManager.Modules.RegisterModule(module);
			return shell.Run();
		}
	}
}
