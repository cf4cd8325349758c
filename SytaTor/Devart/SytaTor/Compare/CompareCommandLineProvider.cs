using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The command line of a provider's data comparison ("/datacompare"): it reads the switches
	/// (/source and /target with their connection parameters, /report, /reportformat, /sync,
	/// /log and the option switches, each by its short or full name), prints the help and the
	/// samples, and hands a valid command line to the provider's worker. An error in the
	/// switches is printed and gives exit code 1.
	/// </summary>
	public abstract class CompareCommandLineProvider : ICommandLineProvider
	{
		private sealed class OptionSwitch
		{
			public string Name;
			public string Switch;
			public bool DataComparisonOnly;
		}

		private readonly List<OptionSwitch> options = new List<OptionSwitch>();
		private readonly IIocContainer container;

		protected CompareCommandLineProvider(IIocContainer container)
		{
			this.container = container;
			AddOption("CheckOnlyInSource", "insrc");
			AddOption("CheckOnlyInTarget", "intgt");
			AddOption("CheckDifferent", "diff");
			AddOption("IgnoreTrailingSpaces", "its");
			AddOption("IsIgnoreTime", "itime");
			AddOption("RoundFloatTypes", "round");
			AddOption("RoundFloatTypesUpTo", "roundto");
			AddOption("DisableDmlTriggers", "nodml");
			AddOption("DisableForeignKeys", "nofk");
			AddOption("DropCheckConstraints", "nocheck");
			AddOption("DropKeys", "nokeys");
			AddOption("RestoreConstraintsWithCheck", "withcheck");
			AddOption("CheckConcurrencyUpdates", "concurrency");
			AddOption("ExcludeComments", "nocomments");
		}

		/// <summary>
		/// The container of the provider's compare parts.
		/// </summary>
		protected IIocContainer Container
		{
			get { return container; }
		}

		/// <summary>
		/// Offers an option (a property of the comparison or synchronization options) under a
		/// short switch; an option of the data comparison only is not offered to
		/// "/schemacompare".
		/// </summary>
		protected void AddOption(string optionName, string switchName, bool dataComparisonOnly = false)
		{
			RemoveOption(optionName);
			options.Add(new OptionSwitch { Name = optionName, Switch = switchName, DataComparisonOnly = dataComparisonOnly });
		}

		protected void RemoveOption(string optionName)
		{
			options.RemoveAll(o => o.Name == optionName);
		}

		/// <summary>
		/// The connection parameters of /source and /target.
		/// </summary>
		protected virtual string ConnectToLiveDbDescription
		{
			get { return CompareSR.CmdLineDescSource1; }
		}

		public virtual IDictionary<string, string> GetOptionsDescription(string argument)
		{
			IDictionary<string, string> result = new Dictionary<string, string>();
			result["source"] = CompareSR.CmdLineDescSource2 + " " + ConnectToLiveDbDescription;
			result["target"] = CompareSR.CmdLineDescSource3 + " " + ConnectToLiveDbDescription;
			result["report"] = CompareSR.CmdLineDescReport;
			result["reportformat"] = CompareSR.CmdLineDescReportFormat;
			result["sync"] = CompareSR.CmdLineHelpSync;
			result["log"] = CompareSR.CmdLineDescLog;
			IOptionGroup comparisonOptions = GetDataComparisonOptions(true);
			IOptionGroup synchronizationOptions = GetDataComparisonOptions(false);
			foreach (OptionSwitch option in options.Where(o => IsOptionAvailable(o.Name, argument == "schemacompare")))
			{
				PropertyInfo property = FindOption(option.Name, comparisonOptions, synchronizationOptions);
				NameAttribute caption = property != null ? property.GetCustomAttributes(typeof(NameAttribute), true).Cast<NameAttribute>().FirstOrDefault(a => !(a is FullDescriptionAttribute)) : null;
				result[option.Switch] = caption != null ? caption.Text : option.Name;
			}
			return result;
		}

		/// <summary>
		/// The provider's sample command lines; none in the base.
		/// </summary>
		public virtual string GetSamples(string argumentName, string optionName)
		{
			return string.Empty;
		}

		/// <summary>
		/// With no switches, or with /? or /help, prints the help; otherwise runs the comparison.
		/// </summary>
		public int Execute(string argument, IList<string> switches, TextWriter output)
		{
			if (switches.Count == 0 || switches.Any(s => s == "/?" || string.Equals(s, "/help", StringComparison.OrdinalIgnoreCase)))
			{
				output.WriteLine(CompareSR.CmdLineHelpDataCompare);
				output.WriteLine();
				foreach (KeyValuePair<string, string> option in GetOptionsDescription(argument))
					output.WriteLine("  /{0,-14} {1}", option.Key, option.Value);
				output.WriteLine();
				output.WriteLine(CompareSR.CmdLineDescOptions);
				output.WriteLine();
				output.WriteLine(GetSamples(argument, null));
				return 0;
			}

			CompareCommandLineArguments arguments;
			try
			{
				arguments = Parse(argument, switches);
			}
			catch (Exception ex) when (ex is MessageException || ex is ArgumentException)
			{
				output.WriteLine(ex.Message);
				return 1;
			}
			return CreateCompareCommandLineWorker().Run(arguments, output);
		}

		CompareCommandLineArguments Parse(string argument, IList<string> switches)
		{
			CompareCommandLineArguments result = new CompareCommandLineArguments();
			IOptionGroup comparisonOptions = GetDataComparisonOptions(true);
			IOptionGroup synchronizationOptions = GetDataComparisonOptions(false);
			string side = null;
			foreach (string item in switches)
			{
				int colon = item.IndexOf(':');
				if (!item.StartsWith("/", StringComparison.Ordinal))
				{
					// A connection parameter ("host:localhost") of the /source or /target before it.
					if (side == null || colon <= 0)
						throw new MessageException(string.Format(CompareSR.CmdLineInvalidArgument, item));
					ProviderAttributes provider = side == "source" ? result.Source : result.Target;
					ValidateConnectionParameter(item.Substring(0, colon), item.Substring(colon + 1), ref provider, side, true, argument);
					if (side == "source")
						result.Source = provider;
					else
						result.Target = provider;
					continue;
				}

				string name = (colon < 0 ? item.Substring(1) : item.Substring(1, colon - 1)).ToLowerInvariant();
				string value = colon < 0 ? string.Empty : item.Substring(colon + 1);
				side = null;
				if ((name == "source" || name == "target") && value.Length > 0)
					throw new MessageException(string.Format(CompareSR.CmdLineInvalidArgument, item));
				if ((name == "report" || name == "reportformat" || name == "log") && value.Length == 0)
					throw new MessageException(string.Format(CompareSR.CmdLineLacksParameter, item));
				switch (name)
				{
					case "source":
					case "target":
						side = name;
						if (name == "source")
							result.Source = CreateProviderAttributes(StorageTypes.Database);
						else
							result.Target = CreateProviderAttributes(StorageTypes.Database);
						break;
					case "report":
						result.ReportFile = value;
						break;
					case "reportformat":
						if (string.Equals(value, "html", StringComparison.OrdinalIgnoreCase))
							result.ReportType = ReportType.SynchronizationScript;
						else if (string.Equals(value, "xls", StringComparison.OrdinalIgnoreCase))
							result.ReportType = ReportType.SynchronizationPreview;
						else
							throw new MessageException(string.Format(CompareSR.CmdLineInvalidReportFormat, value));
						break;
					case "sync":
						result.Synchronize = true;
						result.SynchronizationFile = value;
						break;
					case "log":
						result.LogFile = value;
						break;
					default:
						OptionSwitch option = options.FirstOrDefault(o => (string.Equals(o.Switch, name, StringComparison.OrdinalIgnoreCase) || string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase))
							&& IsOptionAvailable(o.Name, argument == "schemacompare"));
						if (option == null)
							throw new MessageException(string.Format(CompareSR.CmdLineInvalidArgument, item));
						PropertyInfo property = FindOption(option.Name, comparisonOptions, synchronizationOptions);
						result.Options[option.Name] = new CommandLineOption(name, value, property != null ? property.PropertyType : typeof(bool));
						break;
				}
			}

			if (result.Source == null || result.Target == null)
				throw new MessageException(CompareSR.CmdLineNoProviderSpecified);
			UpdateProviderAttributesFromConnectionString(ref result.Source);
			UpdateProviderAttributesFromConnectionString(ref result.Target);
			return result;
		}

		static PropertyInfo FindOption(string name, params IOptionGroup[] groups)
		{
			return groups.Select(g => g.GetType().GetProperty(name)).FirstOrDefault(p => p != null);
		}

		protected abstract CompareCommandLineWorker CreateCompareCommandLineWorker();

		protected virtual bool IsOptionAvailable(string optionName, bool forSchemaComparison)
		{
			return options.Any(o => o.Name == optionName && !(forSchemaComparison && o.DataComparisonOnly));
		}

		/// <summary>
		/// New comparison options (comparisonOptions) or synchronization options of the provider.
		/// </summary>
		protected abstract IOptionGroup GetDataComparisonOptions(bool comparisonOptions);

		/// <summary>
		/// The side a switch names, ready to be compared.
		/// </summary>
		protected abstract IMetadataProvider GetProviderByArguments(ProviderAttributes provider);

		/// <summary>
		/// The connection string of a database as it may be shown.
		/// </summary>
		protected abstract string GetConnectionString(string connectionString, string databaseName);

		protected virtual ProviderAttributes CreateProviderAttributes(StorageTypes storageTypes)
		{
			return new ProviderAttributes(storageTypes);
		}

		/// <summary>
		/// Takes a connection parameter (connection, server or host, user, password, database) of
		/// the switch; an empty or unknown one throws or gives false.
		/// </summary>
		protected virtual bool ValidateConnectionParameter(string name, string value, ref ProviderAttributes provider, string switchName, bool throwExceptionOnError, string parentSwitch)
		{
			string key = name.ToLowerInvariant();
			if (string.IsNullOrEmpty(value) && key != "password")
			{
				if (throwExceptionOnError)
					throw new MessageException(string.Format(CompareSR.CmdLineEmptyParameter, name, switchName));
				return false;
			}

			switch (key)
			{
				case "connection":
					provider.Connection = value;
					return true;
				case "server":
				case "host":
					provider.Server = value;
					return true;
				case "user":
					provider.User = value;
					return true;
				case "password":
					provider.Password = value;
					return true;
				case "database":
					provider.Database = value;
					return true;
			}
			if (throwExceptionOnError)
				throw new MessageException(string.Format(CompareSR.CmdLineInvalidArgumentParameter, switchName, name, parentSwitch));
			return false;
		}

		/// <summary>
		/// Takes the server, user, password and database from the side's connection string.
		/// </summary>
		protected virtual void UpdateProviderAttributesFromConnectionString(ref ProviderAttributes provider)
		{
		}

		/// <summary>
		/// Whether the option is listed in the output of a run.
		/// </summary>
		protected virtual bool NeedToAppendOption(ComparisonType comparisonType, string optionName, IOptionGroup options, IServerInformation serverInformation)
		{
			return true;
		}

		internal IOptionGroup CreateOptions(bool comparisonOptions)
		{
			return GetDataComparisonOptions(comparisonOptions);
		}

		internal IMetadataProvider CreateMetadataProvider(ProviderAttributes provider)
		{
			return GetProviderByArguments(provider);
		}

		internal string GetVisibleConnectionString(string connectionString, string databaseName)
		{
			return GetConnectionString(connectionString, databaseName);
		}

		internal bool AppendsOption(ComparisonType comparisonType, string optionName, IOptionGroup options, IServerInformation serverInformation)
		{
			return NeedToAppendOption(comparisonType, optionName, options, serverInformation);
		}
	}
}
