using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// Binds models in two passes. First each model joins its parent, named by all its name
	/// parts but the last (a column's table, a table's schema), and becomes one of its members;
	/// then each reference of each model goes to the resolver registered for the model's type,
	/// or to the default resolver. Parents come first, since resolvers find columns among the
	/// members of a model's parent.
	/// </summary>
	public abstract class DbObjectBinder : IDbObjectBinder
	{
		private static readonly DbObjectType[] Kinds =
		{
			DbObjectType.Database, DbObjectType.Schema, DbObjectType.Table, DbObjectType.View
		};

		private readonly IIocContainer container;
		private readonly IObjectRepository repository;
		private readonly Dictionary<DbObjectType, IModelResolver> resolvers = new Dictionary<DbObjectType, IModelResolver>();
		private IModelResolver defaultResolver;

		protected DbObjectBinder(IIocContainer container, IObjectRepository repository, IDbObjectModel initialServer)
		{
			this.container = container;
			this.repository = repository;
		}

		protected IIocContainer Container
		{
			get { return container; }
		}

		protected IObjectRepository Repository
		{
			get { return repository; }
		}

		protected abstract IModelResolver CreateDefaultResolver();

		protected void RegisterModelResolvers(params IModelResolver[] modelResolvers)
		{
			foreach (IModelResolver resolver in modelResolvers)
				resolvers[resolver.ModelType] = resolver;
		}

		public void Bind(IEnumerable<IDbObjectModel> models)
		{
			List<IDbObjectModel> list = models.ToList();
			foreach (IDbObjectModel model in list)
				BindParent(model);
			if (defaultResolver == null)
				defaultResolver = CreateDefaultResolver();
			foreach (IDbObjectModel model in list)
			{
				IModelResolver resolver;
				if (!resolvers.TryGetValue(model.Type, out resolver))
					resolver = defaultResolver;
				BinderModelInfo info = new BinderModelInfo(model);
				foreach (IDbObjectReference reference in model.References.ToList())
					resolver.Resolve(info, reference);
			}
		}

		/// <summary>
		/// Names the parent reference by the model's name parts, takes its type from the part's
		/// kind where that is a container kind (a view's column has a view for parent) and binds
		/// it.
		/// </summary>
		private void BindParent(IDbObjectModel model)
		{
			IDbObjectReference parent = model.Parent;
			var parts = model.ModelName.Parts;
			if (parent == null || parent.Object != null || parts.Count < 2)
				return;
			IDbObjectReference level = null;
			for (int i = 0; i < parts.Count - 1; i++)
			{
				IDbObjectReference reference = i == parts.Count - 2 ? parent : new DbObjectReference();
				reference.Name = parts[i];
				reference.Parent = level;
				DbObjectType kind = Kinds.FirstOrDefault(k => DbObjectType.ToString(k, true) == parts.GetKey(i));
				if (kind != null)
					reference.Type = kind;
				level = reference;
			}
			parent.Object = repository.Resolve(parent);
			if (parent.Object != null && !parent.Object.Members.Contains(model))
				parent.Object.Members.Add(model);
		}
	}
}
