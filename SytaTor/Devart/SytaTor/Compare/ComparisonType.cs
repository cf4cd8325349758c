namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// What a command-line run does after the comparison: nothing more (a comparison, with its
	/// report) or a synchronization.
	/// </summary>
	public enum ComparisonType
	{
		Comparison,
		Synchronization
	}
}
