/*
 * AddItem keeps the order and the bound in memory. LoadFromRegistry replaces the list from the
 * subkey, and SaveToRegistry rewrites the subkey from scratch, so a load after a save returns the
 * same items.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace Devart.Shell.Common.Utils
{
	/// <summary>
	/// A most-recently-used list of texts, latest first, at most MaxCount, kept in the registry
	/// as values ItemName1, ItemName2, ... of a subkey.
	/// </summary>
	public class MruList
	{
		private readonly List<string> items = new List<string>();

		public MruList()
		{
			MaxCount = 10;
			ItemName = "Item";
		}

		public int MaxCount { get; set; }

		public string ItemName { get; set; }

		public IList<string> ItemList
		{
			get { return items; }
		}

		public void AddItem(string item)
		{
			// Removing first moves an existing entry to the front instead of duplicating it. For
			// example, [a,b,c] plus b gives [b,a,c].
			items.Remove(item);
			items.Insert(0, item);
			while (items.Count > MaxCount)
				items.RemoveAt(items.Count - 1);
		}

		public void LoadFromRegistry(RegistryKey root, string keyName)
		{
			items.Clear();
			using (RegistryKey key = root.OpenSubKey(keyName))
			{
				if (key == null)
					return;
				// Reads values 1 through MaxCount and skips missing, empty or repeated ones, so a
				// gap does not end the read.
				for (int i = 1; i <= MaxCount; i++)
				{
					string item = key.GetValue(ItemName + i) as string;
					if (!string.IsNullOrEmpty(item) && !items.Contains(item))
						items.Add(item);
				}
			}
		}

		public void SaveToRegistry(RegistryKey root, string keyName)
		{
			// Deleting the whole subkey first drops numbered values left over from a longer list.
			root.DeleteSubKeyTree(keyName, false);
			using (RegistryKey key = root.CreateSubKey(keyName))
				for (int i = 0; i < items.Count; i++)
					key.SetValue(ItemName + (i + 1), items[i]);
		}
	}
}
