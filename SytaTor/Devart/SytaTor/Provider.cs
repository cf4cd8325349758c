using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using JallaRel.DbTools.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// The database provider service: the providers registered as IDatabaseProvider in the
	/// provider containers (one child of the root container per provider id) whose module is
	/// registered, since their objects come from it.
	/// </summary>
	internal sealed class Provider : IDatabaseProviderService, IDataProviderService
	{
		internal static IEnumerable<KeyValuePair<Guid, IDatabaseProvider>> All
		{
			get
			{
				return ServiceManager.RootContainer.Children.Where(c => c.Value.IsRegistered<IDatabaseProvider>())
					.Select(c => new KeyValuePair<Guid, IDatabaseProvider>(c.Key, c.Value.Resolve<IDatabaseProvider>()))
					.Where(p => !(p.Value is DatabaseProvider) || ServiceManager.Modules.IsModuleRegistered(((DatabaseProvider)p.Value).ModuleId));
			}
		}

		public int Count
		{
			get { return All.Count(); }
		}

		public IDatabaseProvider this[Guid providerId]
		{
			get { return All.Where(p => p.Key == providerId).Select(p => p.Value).FirstOrDefault(); }
		}

		public IDatabaseProvider this[string provider]
		{
			get
			{
				Guid id;
				if (Guid.TryParse(provider, out id))
					return this[id];
				return All.Select(p => p.Value).FirstOrDefault(p => string.Equals(p.DisplayName, provider, StringComparison.OrdinalIgnoreCase));
			}
		}

		public IDataProvider GetDataProvider(Guid providerId)
		{
			return this[providerId];
		}
	}
}
