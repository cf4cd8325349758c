// Stand-in for Wintellect.PowerCollections (PowerCollections library), written from the program's
// callers: sorting a list in place.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Wintellect.PowerCollections
{
	public static class Algorithms
	{
		/// <summary>Sorts the list in place; items that compare equal keep their order.</summary>
		public static void SortInPlace<T>(IList<T> list, IComparer<T> comparer)
		{
			T[] sorted = list.OrderBy(x => x, comparer ?? Comparer<T>.Default).ToArray();
			for (int i = 0; i < sorted.Length; i++)
				list[i] = sorted[i];
		}

		public static void SortInPlace<T>(IList<T> list, Comparison<T> comparison)
		{
			SortInPlace(list, Comparer<T>.Create(comparison));
		}
	}
}
