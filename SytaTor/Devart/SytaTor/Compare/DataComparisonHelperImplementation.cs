using System;
using System.Globalization;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A compared table is identical when it has no rows only in one side and none different;
	/// a synchronization deletes, updates and inserts each kind the options check (all without
	/// options), as DataSynchronization does.
	/// </summary>
	public class DataComparisonHelperImplementation : IDataComparisonHelper
	{
		public bool IsIdentical(DataComparisonObject comparisonObject)
		{
			return comparisonObject.IsCompared && comparisonObject.OnlyInSource == 0 && comparisonObject.OnlyInTarget == 0 && comparisonObject.Different == 0;
		}

		public long CountRowsToSynchronize(DataComparisonObject comparisonObject, IOptionGroup comparisonOptions)
		{
			if (!comparisonObject.IsCompared)
				return 0;
			return (Checked(comparisonOptions, "CheckOnlyInTarget") ? comparisonObject.OnlyInTarget : 0)
				+ (Checked(comparisonOptions, "CheckDifferent") ? comparisonObject.Different : 0)
				+ (Checked(comparisonOptions, "CheckOnlyInSource") ? comparisonObject.OnlyInSource : 0);
		}

		static bool Checked(IOptionGroup options, string name)
		{
			return options == null || (options.IsOptionSupported(name) && Convert.ToBoolean(options.GetValue(name), CultureInfo.InvariantCulture));
		}
	}
}
