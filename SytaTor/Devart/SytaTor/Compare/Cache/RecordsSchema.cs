namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// Where the compared columns are in a side's reader: DataRowIndexes[i] is the reader ordinal
	/// of the i-th compared column.
	/// </summary>
	public class RecordsSchema
	{
		public RecordsSchema(int[] dataRowIndexes)
		{
			DataRowIndexes = dataRowIndexes;
		}

		public int[] DataRowIndexes { get; private set; }
	}
}
