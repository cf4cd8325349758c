/*
 * Holds the persisted settings of a data comparison in two categories. Synchronization decides
 * which rows are checked, and Comparison decides how values are matched. The Name and
 * FullDescription attributes take their display text from CompareSR keys.
 */
using System.ComponentModel;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options of a data comparison: which kinds of rows are checked for synchronization, and
	/// how values are compared.
	/// </summary>
	public class DataComparisonOptionGroup : OptionGroup
	{
		/// <summary>
		/// All three Synchronization flags default to true, so rows found only in source, only in
		/// target, or different are all checked unless the user turns them off.
		/// </summary>
		[DefaultValue(true), Category("Synchronization"), SortOrder(1), Persistent, Name(typeof(CompareSR), "DataComparisonOption_CheckOnlyInSource"),
		FullDescription(typeof(CompareSR), "DataComparisonOptionDesc_CheckOnlyInSource")]
		public bool CheckOnlyInSource { get; set; }

		[DefaultValue(true), Category("Synchronization"), SortOrder(2), Persistent, Name(typeof(CompareSR), "DataComparisonOption_CheckOnlyInTarget"),
		FullDescription(typeof(CompareSR), "DataComparisonOptionDesc_CheckOnlyInTarget")]
		public bool CheckOnlyInTarget { get; set; }

		[DefaultValue(true), Category("Synchronization"), SortOrder(3), Persistent, Name(typeof(CompareSR), "DataComparisonOption_CheckDifferent"),
		FullDescription(typeof(CompareSR), "DataComparisonOptionDesc_CheckDifferent")]
		public bool CheckDifferent { get; set; }

		/// <summary>
		/// The Comparison flags default to false, so values are compared as they are: no trimming
		/// of trailing spaces, no ignoring of time and no rounding.
		/// </summary>
		[DefaultValue(false), Category("Comparison"), SortOrder(4), Persistent, Name(typeof(CompareSR), "DataComparisonOption_IgnoreTrailingSpaces"),
		FullDescription(typeof(CompareSR), "DataComparisonOptionDesc_IgnoreTrailingSpaces")]
		public bool IgnoreTrailingSpaces { get; set; }

		[DefaultValue(false), Category("Comparison"), SortOrder(5), Persistent, Name(typeof(CompareSR), "DataComparisonOption_IgnoreTime"),
		FullDescription(typeof(CompareSR), "DataComparisonOptionDesc_IgnoreTime")]
		public bool IsIgnoreTime { get; set; }

		[DefaultValue(false), Category("Comparison"), SortOrder(6), Persistent, Name(typeof(CompareSR), "DataComparisonOption_RoundFloatTypes"),
		FullDescription(typeof(CompareSR), "DataComparisonOptionDesc_RoundFloatTypes")]
		public bool RoundFloatTypes { get; set; }

		/// <summary>
		/// Defaults to 2. It is the only option here without a FullDescription attribute.
		/// </summary>
		[DefaultValue(2), Category("Comparison"), SortOrder(7), Persistent, Name(typeof(CompareSR), "DataComparisonOption_RoundFloatTypesUpTo")]
		public int RoundFloatTypesUpTo { get; set; }

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
