namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// One row of a side as read for the comparison: the values of the compared columns, key
	/// columns first (in a source row whose others were rounded or trimmed, their stored values
	/// after them); a null value is DBNull.Value and a large value is its bytes.
	/// </summary>
	public class Record
	{
		public Record(int count)
		{
			Values = new object[count];
		}

		public object[] Values { get; private set; }
	}
}
