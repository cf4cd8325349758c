using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// A table, view or custom query whose rows are compared: its schema (Owner) and columns.
	/// </summary>
	public interface IDbTable : IDbObject
	{
		string Owner { get; }

		IList<IDbColumn> Columns { get; }
	}
}
