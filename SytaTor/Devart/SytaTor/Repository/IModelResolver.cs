using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// Binds the references of the models of one type (ModelType).
	/// </summary>
	public interface IModelResolver
	{
		DbObjectType ModelType { get; }

		/// <summary>
		/// True when the reference is bound.
		/// </summary>
		bool Resolve(BinderModelInfo modelInfo, IDbObjectReference reference);
	}
}
