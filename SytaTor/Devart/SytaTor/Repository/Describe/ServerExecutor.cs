using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository.Describe
{
	/// <summary>
	/// Describes a server: the mapper loads the object models, and the provider's binder, made
	/// with a repository over them and the database model, joins them.
	/// </summary>
	public class ServerExecutor
	{
		private readonly IIocContainer container;

		public ServerExecutor(IIocContainer container)
		{
			this.container = container;
		}

		public IList<IDbObjectModel> Execute(IObjectMapper mapper, RepositoryOptions options)
		{
			IList<IDbObjectModel> models = mapper.Load(null, options);
			IDbObjectModel database = models.FirstOrDefault(m => m.Type == DbObjectType.Database);
			if (database != null)
				container.Resolve<IDbObjectBinder>(new ObjectRepository(models), database).Bind(models);
			return models;
		}
	}
}
