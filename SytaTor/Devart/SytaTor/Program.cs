using System;
using System.IO;
using System.Windows.Forms;
using Devart.Shell;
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
		static readonly IIocModuleRegistration[] Registrations = new IIocModuleRegistration[0];

		/// <summary>
		/// The modules, loaded in this order by their [Guid].
		/// </summary>
		static readonly Type[] Modules = new Type[0];

		[STAThread]
		static int Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			SytaTorShell shell = new SytaTorShell(SytaTorShell.CreateParameters(new OracleDataCompareProductInfo()));
			string[] args = Environment.GetCommandLineArgs();
			for (int i = 1; i < args.Length; i++)
				if (!args[i].StartsWith("/", StringComparison.Ordinal))
					shell.FilesToOpen.Add(Path.GetFullPath(args[i]));

			IIocContainerBuilder provider = ServiceManager.RootContainer.CreateContainer(Constants.PgSqlProviderId);
			foreach (IIocModuleRegistration registration in Registrations)
				registration.Register(provider);
			foreach (Type module in Modules)
				ServiceManager.Modules.RegisterModule(module);
			return shell.Run();
		}
	}
}
