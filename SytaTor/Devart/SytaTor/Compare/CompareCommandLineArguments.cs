using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A command-line comparison as its switches name it: the two sides, the options by their
	/// full names, the report, the synchronization and the log.
	/// </summary>
	internal sealed class CompareCommandLineArguments
	{
		public readonly IDictionary<string, ICommandLineOption> Options = new Dictionary<string, ICommandLineOption>();

		public ProviderAttributes Source;

		public ProviderAttributes Target;

		public string ReportFile;

		public ReportType ReportType;

		public bool Synchronize;

		/// <summary>
		/// The script file of the synchronization; empty when it runs on the target.
		/// </summary>
		public string SynchronizationFile;

		public string LogFile;
	}
}
