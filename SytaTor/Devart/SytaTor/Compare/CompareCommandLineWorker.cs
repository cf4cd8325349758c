using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Runs a command-line comparison: checks the evaluation, sets the options the switches
	/// give, connects both sides, compares them, prints the counts of each table, writes the
	/// report and synchronizes (on the target, or into a script file) when the switches ask.
	/// Everything it does goes to the output through ReportBuilder (and to the log file);
	/// exit code 0 when it all ran, 1 when something failed.
	/// </summary>
	public abstract class CompareCommandLineWorker
	{
		/// <summary>
		/// A comparison, or a comparison followed by a synchronization.
		/// </summary>
		protected ComparisonType comparisonType;

		/// <summary>
		/// The container of the provider's compare parts.
		/// </summary>
		protected IIocContainer factory;

		private readonly CompareCommandLineProvider provider;

		protected CompareCommandLineWorker(IIocContainer container, CompareCommandLineProvider provider)
		{
			factory = container;
			this.provider = provider;
		}

		protected ReportBuilder ReportBuilder { get; private set; }

		/// <summary>
		/// Runs the command line and saves the log; a log that cannot be saved is an error too.
		/// </summary>
		internal int Run(CompareCommandLineArguments arguments, TextWriter output)
		{
			ReportBuilder = new ReportBuilder(output) { ReportFileName = arguments.ReportFile };
			int result = Execute(arguments);
			if (!string.IsNullOrEmpty(arguments.LogFile))
				try
				{
					ReportBuilder.SaveLog(arguments.LogFile);
				}
				catch (Exception ex)
				{
					ReportBuilder.AddRecord("Error", ex.Message);
					result = 1;
				}
			return result;
		}

		int Execute(CompareCommandLineArguments arguments)
		{
			try
			{
				IProductInfo productInfo = ServiceManager.Shell.ProductInfo;
				productInfo.CheckTrial(0);
				ProductInfo evaluation = productInfo as ProductInfo;
				if (evaluation != null)
					ReportBuilder.AddRecord("MainHeader", string.Format(CultureInfo.CurrentCulture, CompareSR.CmdLineTrial, productInfo.ProductName, evaluation.EvaluationDaysLeft));

				comparisonType = arguments.Synchronize ? ComparisonType.Synchronization : ComparisonType.Comparison;
				AnalyzeSynchronizationArguments(arguments.Options);
				IOptionGroup comparisonOptions = ApplyOptions(provider.CreateOptions(true), arguments.Options);
				IOptionGroup synchronizationOptions = arguments.Synchronize ? ApplyOptions(provider.CreateOptions(false), arguments.Options) : null;

				DataComparison comparison = (DataComparison)factory.Resolve<IDataComparison>();
				comparison.Options = comparisonOptions;
				comparison.SourceProvider = Connect(arguments.Source, " ", true);
				comparison.TargetProvider = Connect(arguments.Target, " ", false);
				AppendOptions(comparisonOptions, comparison.TargetProvider.ServerInformation);
				if (synchronizationOptions != null)
					AppendOptions(synchronizationOptions, comparison.TargetProvider.ServerInformation);

				ReportBuilder.AddRecord("Comparison", CompareSR.CmdLineComparisonStart);
				comparison.Compare();
				foreach (DataComparisonObject item in comparison.Result.ComparisonObjects)
					if (item.IsCompared)
						ReportBuilder.AddRecord("Comparison", string.Format(CultureInfo.CurrentCulture, "  {0}: {1} {2}, {3} {4}, {5} {6}, {7} {8}", item.Source.Model.ModelName.ValidFullName,
							CompareSR.OnlyInSourceRecords, item.OnlyInSource, CompareSR.OnlyInTargetRecords, item.OnlyInTarget,
							CompareSR.DifferentRecords, item.Different, CompareSR.IdenticalRecords, item.Equal));
				ReportBuilder.AddRecord("Comparison", CompareSR.CmdLineComparisonFinish);

				if (!string.IsNullOrEmpty(arguments.ReportFile))
				{
					ComparisonReportOptionGroup reportOptions = new ComparisonReportOptionGroup { ReportType = arguments.ReportType, FileName = arguments.ReportFile };
					GenerateComparisonReport(reportOptions, comparison);
					ReportBuilder.AddRecord("Report", string.Format(CompareSR.ComparisonReportGenerateSuccess, Path.GetFullPath(arguments.ReportFile)));
				}

				if (synchronizationOptions != null)
				{
					bool toFile = !string.IsNullOrEmpty(arguments.SynchronizationFile);
					synchronizationOptions.SetValue("SynchronizeType", toFile ? DataSynchronizationOptionGroup.SynchronizeToFile : DataSynchronizationOptionGroup.SynchronizeToDatabase);
					if (toFile)
						synchronizationOptions.SetValue("SynchronizationFileName", Path.GetFullPath(arguments.SynchronizationFile));
					DataSynchronization synchronization = factory.Resolve<DataSynchronization>();
					synchronization.Comparison = comparison;
					synchronization.Options = synchronizationOptions;
					StartSynchronize(synchronization, comparison);
					if (toFile)
						ReportBuilder.AddRecord("Synchronization", CompareSR.DataSynchronizationFileName + ":", Path.GetFullPath(arguments.SynchronizationFile));
					ReportBuilder.AddRecord("Synchronization", CompareSR.ComparisonSyncComplete);
				}
				return 0;
			}
			catch (Exception ex)
			{
				ReportBuilder.AddRecord("Error", ex.Message);
				return 1;
			}
		}

		/// <summary>
		/// The side, with its connection open and told of in the output.
		/// </summary>
		IMetadataProvider Connect(ProviderAttributes attributes, string prefix, bool isSource)
		{
			IMetadataProvider side = provider.CreateMetadataProvider(attributes);
			DatabaseMetadataProvider database = side as DatabaseMetadataProvider;
			if (database == null)
				throw new MessageException(CompareSR.CmdLineInvalidConnection);
			ReportBuilder.AddRecord("MainHeader", string.Format(CompareSR.CmdLineConnecting, provider.GetVisibleConnectionString(database.ConnectionSupport.ConnectionString, database.SchemaName)));
			if (!database.ConnectionSupport.IsOpen)
				database.ConnectionSupport.Open();
			AppendProviderInfo(database, prefix, isSource);
			return side;
		}

		/// <summary>
		/// Tells of the options of a kind (those of the option pages, which have a category).
		/// </summary>
		void AppendOptions(IOptionGroup options, IServerInformation serverInformation)
		{
			foreach (OptionGroup.OptionInfo optionInfo in OptionGroup.OptionGroupInfo.FromType(options.GetType()).Options)
				if (Attribute.IsDefined(optionInfo.MemberInfo, typeof(System.ComponentModel.CategoryAttribute)) && options.IsOptionSupported(optionInfo.MemberInfo.Name)
					&& provider.AppendsOption(comparisonType, optionInfo.MemberInfo.Name, options, serverInformation))
					ReportBuilder.AddRecord("Options", " ", optionInfo.MemberInfo.Name, "=", options.GetValue(optionInfo.MemberInfo.Name));
		}

		/// <summary>
		/// Tells of one side: source or target, its database and its server's version.
		/// </summary>
		protected virtual void AppendProviderInfo(DatabaseMetadataProvider provider, string prefix, bool isSource)
		{
			ReportBuilder.AddRecord("MainHeader", string.Format(isSource ? CompareSR.CmdLineSource : CompareSR.CmdLineTarget, Devart.Shell.SR.DataSourceType_Database));
			ReportBuilder.AddRecord("MainHeader", prefix, CompareSR.CmdLineDatabase, "=", provider.SchemaName);
			ReportBuilder.AddRecord("MainHeader", prefix, CompareSR.CmdLineServerVersion, "=", provider.ServerInformation.ServerVersion);
		}

		IOptionGroup ApplyOptions(IOptionGroup options, IDictionary<string, ICommandLineOption> commandLineOptions)
		{
			foreach (OptionGroup.OptionInfo optionInfo in OptionGroup.OptionGroupInfo.FromType(options.GetType()).Options)
			{
				ICommandLineOption option;
				if (commandLineOptions.TryGetValue(optionInfo.MemberInfo.Name, out option))
					SetOptionValue(options, optionInfo, option);
			}
			// The digits to round to, given without /round, turn rounding on.
			if (commandLineOptions.ContainsKey("RoundFloatTypesUpTo") && !commandLineOptions.ContainsKey("RoundFloatTypes") && options.IsOptionSupported("RoundFloatTypes"))
				options.SetValue("RoundFloatTypes", true);
			return options;
		}

		/// <summary>
		/// Tells of the switches that a run of this kind does not use.
		/// </summary>
		protected virtual void AnalyzeSynchronizationArguments(IDictionary<string, ICommandLineOption> commandLineOptions)
		{
		}

		protected virtual void SetOptionValue(IOptionGroup options, OptionGroup.OptionInfo optionInfo, ICommandLineOption option)
		{
			options.SetValue(optionInfo.MemberInfo.Name, GetOptionValueByArgument(option));
		}

		/// <summary>
		/// The value of an option switch in the option's type: a yes/no option is on when it
		/// has no value.
		/// </summary>
		protected object GetOptionValueByArgument(ICommandLineOption option)
		{
			string value = option.Value.Trim();
			if (option.ValueType == typeof(bool))
			{
				if (value.Length == 0 || Array.IndexOf(new[] { "yes", "true", "on" }, value.ToLowerInvariant()) >= 0)
					return true;
				if (Array.IndexOf(new[] { "no", "false", "off" }, value.ToLowerInvariant()) >= 0)
					return false;
			}
			else if (option.ValueType == typeof(int))
			{
				int number;
				if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
					return number;
			}
			else if (option.ValueType == typeof(string))
				return option.Value;
			throw new MessageException(string.Format(CompareSR.CmdLineInvalidFormat, option.Name, option.Value));
		}

		/// <summary>
		/// Runs the synchronization.
		/// </summary>
		protected virtual void StartSynchronize(IStorageSynchronization synchronization, IStorageComparison comparison)
		{
			synchronization.Synchronize();
		}

		/// <summary>
		/// Writes the report of the comparison through ReportBuilder.RenderReport.
		/// </summary>
		protected abstract void GenerateComparisonReport(ComparisonReportOptionGroup reportOptions, IStorageComparison comparison);
	}
}
