namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Which comparison a compare module offers.
	/// </summary>
	public enum CompareUIConsts
	{
		DataComparison = 0
	}
}
