namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// How far a comparison has come: objects done of the objects to do.
	/// </summary>
	public class ComparisonProgressInfo
	{
		public int ObjectsCount { get; set; }

		public int ObjectsProcessed { get; set; }
	}
}
