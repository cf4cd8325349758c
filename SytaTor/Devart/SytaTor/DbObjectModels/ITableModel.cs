using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A table (or view) with its columns, its constraints and the triggers on it.
	/// </summary>
	public interface ITableModel : IDbObjectModel
	{
		IList<IDbObjectModel> Columns { get; }
		IList<IDbObjectModel> Constraints { get; }
		IList<IDbObjectModel> Triggers { get; }
		IList<IDbObjectModel> Indexes { get; }
		bool IsSystem { get; set; }
	}
}
