using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// The object models read from one source, found by reference.
	/// </summary>
	public interface IObjectRepository
	{
		/// <summary>
		/// The model the reference names (by its name and its parents' names) and whose type it
		/// has; null when there is none.
		/// </summary>
		IDbObjectModel Resolve(IDbObjectReference reference);
	}
}
