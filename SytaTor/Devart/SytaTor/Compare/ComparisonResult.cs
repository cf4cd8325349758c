using System.Collections.Generic;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The objects of a comparison, mapped and (once compared) with their results.
	/// </summary>
	public class ComparisonResult<T>
	{
		private readonly List<T> comparisonObjects = new List<T>();

		public IList<T> ComparisonObjects
		{
			get { return comparisonObjects; }
		}
	}
}
