using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Compares again only the tables that the last comparison found different; the others keep
	/// their result.
	/// </summary>
	public class DifferentCompareController : CompareController
	{
		protected override void Compare(IDataComparison comparison)
		{
			IList<DataComparisonObject> objects = comparison.Result.ComparisonObjects;
			List<DataComparisonObject> same = objects.Where(o => o.IsCompared && o.OnlyInSource == 0 && o.OnlyInTarget == 0 && o.Different == 0).ToList();
			foreach (DataComparisonObject o in same)
				objects.Remove(o);
			try
			{
				((DataComparison)comparison).CompareMapped();
			}
			finally
			{
				foreach (DataComparisonObject o in same)
					objects.Add(o);
			}
		}
	}
}
