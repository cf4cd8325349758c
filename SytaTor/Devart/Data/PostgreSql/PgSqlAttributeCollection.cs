/*
 * Read-only, ordered list of PgSqlAttribute entries for a composite type; only code in this
 * assembly can add entries, and IndexOf by name is a linear, case-sensitive scan that returns the
 * first match or -1.
 */
using System.Collections;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// The attributes of a composite type, in their order.
	/// </summary>
	public sealed class PgSqlAttributeCollection : ReadOnlyCollectionBase
	{
		internal void Add(PgSqlAttribute attribute)
		{
			InnerList.Add(attribute);
		}

		public PgSqlAttribute this[int index] { get { return (PgSqlAttribute)InnerList[index]; } }

		public int IndexOf(PgSqlAttribute attribute) { return InnerList.IndexOf(attribute); }

		public int IndexOf(string name)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].Name == name)
					return i;
			return -1;
		}
	}
}
