using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// An index with the references to its columns.
	/// </summary>
	public interface IIndexModel : IDbObjectModel
	{
		bool IsUnique { get; set; }
		IEnumerable<IDbObjectReference> Columns { get; }

		IDbObjectReference GetReference(string name);

		string FullName { get; }
	}
}
