/*
 * Describes how PostgreSQL provider-specific column types are laid out in the comparison cache.
 * The constructor fills the list of recognised provider types. IsProviderType checks a schema
 * row's ProviderSpecificDataType against that list. CreateColumnsInfo uses that check to either
 * hand a column pair to the base builder or build a single cache column itself, sizing it through
 * the shared serializer.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.PostgreSql;
using Devart.Data.PostgreSql;
using Devart.SytaTor;
using PgSqlSerialization;

namespace Caching.PgSql
{
	sealed class PgSqlCacheBuilder : CacheBuilder
	{
		public PgSqlCacheBuilder()
		{
			// Only these exact types count as provider-specific: Contains compares types by
			// equality, so a subclass of one of them does not match.
			providerDataTypes = new List<Type>() 
			{
				typeof(PgSqlTime),
				typeof(PgSqlTimeStamp),
				typeof(PgSqlInterval),
				typeof(System.Collections.BitArray),
				typeof(System.DateTimeOffset),
				typeof(PgSqlArray),
				typeof(PgSqlInet),
				typeof(PgSqlMacAddr)
			};
		}

		#region Properties

		public override IDataSerializer Serializer
		{
			get { return PgSqlDataSerializer.GetInstance(); }
		}

		#endregion

		#region CacheBuilder overrides

		public sealed override bool IsProviderType(DataRow source)
		{
			// The cell is read with as, so DBNull or any value that is not a Type gives null, and
			// the row is then treated as not provider-specific.
			Type type = source["ProviderSpecificDataType"] as Type;
			return type != null && providerDataTypes.Contains(type);
		}

		protected override IList<CacheColumnInfo> CreateColumnsInfo(DataRow providerColumnRow, DataRow wellknownColumnRow)
		{
			// Only the well-known side's row decides the path; the provider row is used just for
			// nullability and array size.
			if (!IsProviderType(wellknownColumnRow))
				return base.CreateColumnsInfo(providerColumnRow, wellknownColumnRow);

			// The column allows nulls when either side's schema allows them.
			var columnInfo = new CacheColumnInfo
			{
				DataType = Serializer.TypeToDataType((Type)wellknownColumnRow["ProviderSpecificDataType"]),
				IsFixedSize = true,
				IsNullable = ((bool)wellknownColumnRow[SchemaTableColumn.AllowDBNull])
				 | ((bool)providerColumnRow[SchemaTableColumn.AllowDBNull])
			};

			int dataSize = Serializer.GetDataTypeSize(columnInfo.DataType);
			// Arrays are sized from both sides' declared column sizes. With 100 and 120, the
			// larger (120) is fixed size and stored as 124, because four is added. A size of 8000
			// or more, or a negative one, makes the column variable with a size of 16.
			if (columnInfo.DataType == (int)WellknownTypes.Array)
			{
				// have to use no of characters instead of number of bytes
				long size = (int)wellknownColumnRow[SchemaTableColumn.ColumnSize];
				long providerSize = (int)providerColumnRow[SchemaTableColumn.ColumnSize];
				dataSize = (int)Math.Max(size, providerSize);
				columnInfo.IsFixedSize = dataSize >= 0 && dataSize < 8000;
				if (columnInfo.IsFixedSize)
					dataSize += 4;
				else
					dataSize = 16;
			}

			columnInfo.MaxSize = columnInfo.DataSize = dataSize;

			// Blob, Xml and BigInt columns are always stored as variable size, with MaxSize -1 and
			// DataSize 16, whatever the serializer reported.
			if (columnInfo.DataType == (int)WellknownTypes.Blob)
			{
				columnInfo.IsFixedSize = false;
				columnInfo.MaxSize = -1;
				columnInfo.DataSize = 16;
			}

			// does not have direct serializer but can be serialized to string
			if (columnInfo.DataType == (int)WellknownTypes.Xml || columnInfo.DataType == (int)WellknownTypes.BigInt)
			{
				columnInfo.IsFixedSize = false;
				columnInfo.MaxSize = -1;
				columnInfo.DataSize = 16;
			}

			return new List<CacheColumnInfo>(1) { columnInfo };
		}

		private List<Type> providerDataTypes;
		#endregion
	}
}
