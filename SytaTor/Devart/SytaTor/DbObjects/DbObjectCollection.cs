using System;
using System.Collections.ObjectModel;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// Database objects of one kind, found by name (case-insensitively when no name matches
	/// exactly).
	/// </summary>
	public class DbObjectCollection : Collection<DbObject>, IDbObjectCollection
	{
		public DbObjectCollection(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public int IndexOf(string name)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].Name == name)
					return i;
			for (int i = 0; i < Count; i++)
				if (string.Equals(this[i].Name, name, StringComparison.CurrentCultureIgnoreCase))
					return i;
			return -1;
		}
	}
}
