using System.Collections;

namespace Devart.Shell.Utils
{
	/// <summary>
	/// Orders strings that hold numbers by their value ("9" before "10"); a string that is no
	/// number sorts after the numbers, by its text.
	/// </summary>
	public class StringToIntComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			long a, b;
			bool isA = long.TryParse(x as string, out a), isB = long.TryParse(y as string, out b);
			if (isA && isB)
				return a.CompareTo(b);
			if (isA != isB)
				return isA ? -1 : 1;
			return string.CompareOrdinal(x as string, y as string);
		}
	}
}
