using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// A table, view or custom query whose rows are compared: its schema (Owner), columns, indexes and
	/// foreign keys, and the server it lives on.
	/// </summary>
	public interface IDbTable : IDbObject
	{
		string Owner { get; }

		IList<IDbColumn> Columns { get; }

		string FullName { get; }

		IServerInformation ServerInformation { get; }

		IList<IDbObject> Indexes { get; }

		IList<IDbForeignKey> ForeignKeys { get; }
	}
}
