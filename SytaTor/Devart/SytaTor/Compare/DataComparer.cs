using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Compares the records of the two sides of an object by key: a key only the source has is a
	/// row only in the source, one only the target has a row only in the target, and a key both
	/// have is a different row when any other compared value differs, else an equal one. Text is
	/// compared case-sensitively unless caseSensitive is false. The rows themselves are kept
	/// with the object.
	/// </summary>
	public class DataComparer
	{
		private readonly CompareHelper compareHelper;
		private readonly bool caseSensitive;
		private readonly IAsyncOperation asyncOperation;
		private readonly IOptionGroup options;

		public DataComparer(CompareHelper compareHelper, bool caseSensitive, IAsyncOperation asyncOperation, IOptionGroup options)
		{
			this.compareHelper = compareHelper;
			this.caseSensitive = caseSensitive;
			this.asyncOperation = asyncOperation;
			this.options = options;
		}

		public void Compare(DataComparisonObject comparisonObject, CacheColumnsInfo columns, Func<Record> readSource, Func<Record> readTarget)
		{
			int keyCount = comparisonObject.KeyColumns.Count;
			Dictionary<string, Record> targets = new Dictionary<string, Record>();
			for (Record record = readTarget(); record != null; record = readTarget())
				targets[compareHelper.GetKey(Normalize(record), keyCount, columns)] = record;

			long onlyInSource = 0, different = 0, equal = 0;
			comparisonObject.OnlyInSourceRecords.Clear();
			comparisonObject.OnlyInTargetRecords.Clear();
			comparisonObject.DifferentRecords.Clear();
			for (Record record = readSource(); record != null; record = readSource())
			{
				Record target;
				string key = compareHelper.GetKey(Normalize(record), keyCount, columns);
				if (!targets.TryGetValue(key, out target))
				{
					onlyInSource++;
					comparisonObject.OnlyInSourceRecords.Add(record);
					continue;
				}
				targets.Remove(key);
				bool same = true;
				for (int i = keyCount; i < target.Values.Length && same; i++)
					same = compareHelper.AreEqual(record.Values[i], target.Values[i], columns.Columns[i]);
				if (same)
					equal++;
				else
				{
					different++;
					comparisonObject.DifferentRecords.Add(new KeyValuePair<Record, Record>(record, target));
				}
			}
			foreach (Record record in targets.Values)
				comparisonObject.OnlyInTargetRecords.Add(record);

			comparisonObject.OnlyInSource = onlyInSource;
			comparisonObject.OnlyInTarget = targets.Count;
			comparisonObject.Different = different;
			comparisonObject.Equal = equal;
			comparisonObject.IsCompared = true;
		}

		Record Normalize(Record record)
		{
			if (!caseSensitive)
				for (int i = 0; i < record.Values.Length; i++)
					if (record.Values[i] is string)
						record.Values[i] = ((string)record.Values[i]).ToUpperInvariant();
			return record;
		}
	}
}
