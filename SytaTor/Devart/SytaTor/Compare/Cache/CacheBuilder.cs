using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// Lays out the records of a compared object: for each compared column, from the schema rows
	/// of the two sides (a layout both sides' values fit), its type code, size and nullability.
	/// A provider's builder lays out its own types.
	/// </summary>
	public abstract class CacheBuilder : ICacheBuilder
	{
		/// <summary>
		/// Values up to this size are kept in the record; longer ones beside it.
		/// </summary>
		protected const int MaxInlineSize = 8000;

		public abstract IDataSerializer Serializer { get; }

		/// <summary>
		/// Whether the schema row is of one of the provider's own types.
		/// </summary>
		public virtual bool IsProviderType(DataRow source)
		{
			return false;
		}

		public CacheColumnsInfo Build(DataTable sourceSchema, int[] sourceIndexes, DataTable targetSchema, int[] targetIndexes)
		{
			CacheColumnsInfo info = new CacheColumnsInfo();
			for (int i = 0; i < sourceIndexes.Length; i++)
				foreach (CacheColumnInfo column in CreateColumnsInfo(sourceSchema.Rows[sourceIndexes[i]], targetSchema.Rows[targetIndexes[i]]))
					info.Columns.Add(column);
			return info;
		}

		/// <summary>
		/// The layout of one compared column from its two schema rows: a fixed size for types of
		/// one size, the larger column size (with its 4-byte length) for shorter variable values,
		/// and a 16-byte reference to a value kept beside the record otherwise.
		/// </summary>
		protected virtual IList<CacheColumnInfo> CreateColumnsInfo(DataRow providerColumnRow, DataRow wellknownColumnRow)
		{
			CacheColumnInfo column = new CacheColumnInfo
			{
				DataType = Serializer.TypeToDataType((Type)wellknownColumnRow[SchemaTableColumn.DataType]),
				IsFixedSize = true,
				IsNullable = AllowsNull(providerColumnRow) | AllowsNull(wellknownColumnRow)
			};

			int size = Serializer.GetDataTypeSize(column.DataType);
			if (size < 0)
			{
				size = Math.Max(ColumnSize(providerColumnRow), ColumnSize(wellknownColumnRow));
				column.IsFixedSize = size > 0 && size < MaxInlineSize && !Serializer.IsBlobType(column.DataType);
				size = column.IsFixedSize ? size * 2 + 4 : 16;
			}
			column.DataSize = size;
			column.MaxSize = column.IsFixedSize ? size : -1;
			return new List<CacheColumnInfo>(1) { column };
		}

		static bool AllowsNull(DataRow row)
		{
			return !(row[SchemaTableColumn.AllowDBNull] is bool) || (bool)row[SchemaTableColumn.AllowDBNull];
		}

		static int ColumnSize(DataRow row)
		{
			return row[SchemaTableColumn.ColumnSize] is int ? (int)row[SchemaTableColumn.ColumnSize] : -1;
		}
	}
}
