namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options of a data comparison: which rows it keeps and how it compares values.
	/// </summary>
	public interface IDataComparisonOptions
	{
		bool CheckOnlyInSource { get; set; }

		bool CheckOnlyInTarget { get; set; }

		bool CheckDifferent { get; set; }

		bool IgnoreTrailingSpaces { get; set; }

		bool IsIgnoreTime { get; set; }

		bool RoundFloatTypes { get; set; }

		int RoundFloatTypesUpTo { get; set; }
	}
}
