namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// How many rows a side of a compared object has and how much reading one weighs, for the
	/// comparison's progress.
	/// </summary>
	public class RowsInfo
	{
		public RowsInfo(long rows, int rowWeight)
		{
			Rows = rows;
			RowWeight = rowWeight;
		}

		public long Rows { get; private set; }

		public int RowWeight { get; private set; }

		/// <summary>
		/// The extra weight of reading the rows in key order.
		/// </summary>
		public long ReaderWeight { get; set; }

		public long TotalWeight
		{
			get { return Rows * RowWeight; }
		}
	}
}
