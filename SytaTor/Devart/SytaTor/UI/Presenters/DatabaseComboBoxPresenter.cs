using System;
using System.Collections;
using System.Collections.Generic;
using Devart.SytaTor.UI.Interfaces;

namespace Devart.SytaTor.UI.Presenters
{
	/// <summary>
	/// The list of a database combo box: the names the getter reads (where the server's default
	/// database is missing, from its fallback), sorted case-insensitively, each once.
	/// </summary>
	public class DatabaseComboBoxPresenter : IDatabaseComboBoxPresenter
	{
		public IList GetItems(DatabaseNamesGetter getter)
		{
			List<string> names = new List<string>();
			ICollection read = getter == null ? null : getter(true);
			if (read != null)
				foreach (object name in read)
					if (name != null && !names.Contains(name.ToString()))
						names.Add(name.ToString());
			names.Sort(StringComparer.CurrentCultureIgnoreCase);
			return names;
		}
	}
}
