namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The stage a comparison's status message tells of.
	/// </summary>
	public enum ComparisonMessageType
	{
		PreparingComparisonData,
		ComparingData
	}
}
