using System;
using System.Collections.Generic;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A source table compared with a target table: the columns compared (key columns first) and,
	/// once compared, how many rows are only in the source, only in the target, different or
	/// equal, and those rows: the records only in the source, only in the target, and the
	/// source and target records of each different row. A side given a filter (a WHERE
	/// expression) is filtered.
	/// </summary>
	public class DataComparisonObject
	{
		private readonly List<ColumnComparisonObject> compareColumns = new List<ColumnComparisonObject>();
		private readonly List<ColumnComparisonObject> keyColumns = new List<ColumnComparisonObject>();
		private readonly List<Record> onlyInSourceRecords = new List<Record>();
		private readonly List<Record> onlyInTargetRecords = new List<Record>();
		private readonly List<KeyValuePair<Record, Record>> differentRecords = new List<KeyValuePair<Record, Record>>();

		public IDbTable Source { get; set; }

		public IDbTable Target { get; set; }

		public string SourceFilter { get; set; }

		public string TargetFilter { get; set; }

		public bool IsSourceFiltered
		{
			get { return !string.IsNullOrEmpty(SourceFilter); }
		}

		public bool IsTargetFiltered
		{
			get { return !string.IsNullOrEmpty(TargetFilter); }
		}

		public IList<ColumnComparisonObject> CompareColumns
		{
			get { return compareColumns; }
		}

		/// <summary>
		/// The columns that identify a row; they are the first entries of CompareColumns.
		/// </summary>
		public IList<ColumnComparisonObject> KeyColumns
		{
			get { return keyColumns; }
		}

		public long OnlyInSource { get; set; }

		public long OnlyInTarget { get; set; }

		public long Different { get; set; }

		public long Equal { get; set; }

		public bool IsCompared { get; set; }

		/// <summary>
		/// Left out of the synchronization (Exclude Selected in the comparison document).
		/// </summary>
		public bool IsExcluded { get; set; }

		public IList<Record> OnlyInSourceRecords
		{
			get { return onlyInSourceRecords; }
		}

		public IList<Record> OnlyInTargetRecords
		{
			get { return onlyInTargetRecords; }
		}

		/// <summary>
		/// The source record (key) and the target record (value) of each different row.
		/// </summary>
		public IList<KeyValuePair<Record, Record>> DifferentRecords
		{
			get { return differentRecords; }
		}

		/// <summary>
		/// The .NET types the source side read the compared columns as; a large text value is
		/// kept as its UTF-16 bytes.
		/// </summary>
		public Type[] FieldTypes { get; set; }
	}
}
