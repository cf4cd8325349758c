using Devart.Shell;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// Base of the resolvers. By default a reference is bound to the model the repository finds
	/// for it.
	/// </summary>
	public abstract class ModelResolver : IModelResolver
	{
		private readonly IIocContainer container;
		private readonly IObjectRepository repository;

		protected ModelResolver(IIocContainer container, IObjectRepository repository)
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

		/// <summary>
		/// The type of the models this resolver binds; null for the default resolver.
		/// </summary>
		public virtual DbObjectType ModelType
		{
			get { return null; }
		}

		public bool Resolve(BinderModelInfo modelInfo, IDbObjectReference reference)
		{
			return ResolveReference(modelInfo, reference);
		}

		protected virtual bool ResolveReference(BinderModelInfo modelInfo, IDbObjectReference reference)
		{
			if (reference.Object != null)
				return true;
			reference.Object = repository.Resolve(reference);
			return reference.Object != null;
		}
	}
}
