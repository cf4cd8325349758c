using System.Data;

namespace JallaRel.Data
{
	/// <summary>
	/// A data table that reads itself through its select command: a whole result, one page, or
	/// from a reader already open; it can count the records of the query.
	/// </summary>
	public interface IDbDataTable
	{
		IDbCommandExtension SelectCommand { get; set; }

		string TableName { get; set; }

		bool QueryRecordCount { get; set; }

		int RecordCount { get; }

		PropertyCollection ExtendedProperties { get; }

		DataColumnCollection Columns { get; }

		ConstraintCollection Constraints { get; }

		void Prepare();

		void Open(IDataReader dataReader);

		void Fill();

		void FillPage(int startRecord, int maxRecords);
	}
}
