using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// The content every comparison report shows: the two sides, the comparison options and,
	/// per compared object, how many rows are only in the source, only in the target, different
	/// and identical. A provider's renderer says how its connections are described.
	/// </summary>
	public abstract class ComparisonReportRenderer : IReportRenderer
	{
		protected readonly CultureInfo cultureInfo = CultureInfo.CurrentCulture;
		private readonly ComparisonReportOptionGroup options;
		private readonly DataComparison comparison;
		private readonly IDataSerializer serializer;
		private readonly IDmlGenerator generator;

		protected ComparisonReportRenderer(ComparisonReportOptionGroup options, DataComparison comparison, IDataSerializer serializer, IDmlGenerator generator)
		{
			this.options = options;
			this.comparison = comparison;
			this.serializer = serializer;
			this.generator = generator;
		}

		protected ComparisonReportOptionGroup Options
		{
			get { return options; }
		}

		protected DataComparison Comparison
		{
			get { return comparison; }
		}

		public abstract void Render(Stream output);

		/// <summary>
		/// The server a connection string names.
		/// </summary>
		protected abstract string GetServerName(string connectionString);

		/// <summary>
		/// Whether the comparison option is shown in the report.
		/// </summary>
		protected virtual bool ValidateOptionToRender(OptionInfo option)
		{
			return true;
		}

		/// <summary>
		/// The comparison options shown, each with its caption and value.
		/// </summary>
		protected IList<KeyValuePair<string, string>> GetOptionsToRender()
		{
			List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
			if (comparison.Options == null)
				return result;
			foreach (OptionGroup.OptionInfo option in OptionGroup.OptionGroupInfo.FromType(comparison.Options.GetType()).Options.Where(ValidateOptionToRender))
			{
				// The caption, not the FullDescription (a NameAttribute too) the option may also have.
				NameAttribute name = System.Attribute.GetCustomAttributes(option.MemberInfo, typeof(NameAttribute)).FirstOrDefault(a => !(a is FullDescriptionAttribute)) as NameAttribute;
				result.Add(new KeyValuePair<string, string>(name != null ? name.Text : option.MemberInfo.Name,
					System.Convert.ToString(comparison.Options.GetValue(option.MemberInfo.Name), cultureInfo)));
			}
			return result;
		}

		/// <summary>
		/// The side's title: its server and database.
		/// </summary>
		protected string GetProviderTitle(IMetadataProvider provider)
		{
			DatabaseMetadataProvider database = provider as DatabaseMetadataProvider;
			return database != null ? GetServerName(database.ConnectionSupport.ConnectionString) + "." + database.SchemaName : provider.Name;
		}

		/// <summary>
		/// The compared objects, each with its name and counts: only in source, only in target,
		/// different, identical.
		/// </summary>
		protected IEnumerable<KeyValuePair<string, long[]>> GetObjectRows()
		{
			return comparison.Result.ComparisonObjects.Where(o => o.IsCompared).Select(o => new KeyValuePair<string, long[]>(
				o.Source.Model.ModelName.ValidFullName, new[] { o.OnlyInSource, o.OnlyInTarget, o.Different, o.Equal }));
		}

		protected static string[] CountHeaders
		{
			get { return new[] { CompareSR.OnlyInSourceRecords, CompareSR.OnlyInTargetRecords, CompareSR.DifferentRecords, CompareSR.IdenticalRecords }; }
		}

		/// <summary>
		/// The provider's display name, when the program's provider service knows it.
		/// </summary>
		protected string GetProviderName(System.Func<IDatabaseProviderService, IDatabaseProvider> getProvider)
		{
			IDatabaseProviderService service = ServiceManager.GetService<IDatabaseProviderService>();
			IDatabaseProvider provider = service != null ? getProvider(service) : null;
			return provider != null ? provider.DisplayName : string.Empty;
		}
	}
}
