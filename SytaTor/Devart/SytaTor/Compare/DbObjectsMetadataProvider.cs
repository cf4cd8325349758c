using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Describes a side's database through the provider's comparison describer and gives its
	/// user tables, on that side's server.
	/// </summary>
	public class DbObjectsMetadataProvider : IDbObjectsMetadataProvider
	{
		private readonly IIocContainer container;

		public DbObjectsMetadataProvider(IIocContainer container)
		{
			this.container = container;
		}

		public IList<IDbTable> GetTables(IMetadataProvider provider, IOptionGroup options)
		{
			DataComparisonDescriber describer = container.Resolve<DataComparisonDescriber>();
			// The describer works per pair of sides; the same side on both gives its models first.
			describer.SourceProvider = provider;
			describer.TargetProvider = provider;
			describer.Options = options;
			return describer.Execute()[0].OfType<ITableModel>().Where(m => m.Type == DbObjectType.Table && !m.IsSystem)
				.Select(m => (IDbTable)new DbTable(m) { ServerInformation = provider.ServerInformation }).ToList();
		}
	}
}
