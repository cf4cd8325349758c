using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Devart.Common
{
	/// <summary>
	/// Base of the provider's data readers: keeps the command behavior and whether the reader is
	/// past its rows, and answers the by-name members through the ordinal ones.
	/// </summary>
	public abstract class DbDataReaderBase : DbDataReader
	{
		/// <summary>
		/// Set until the first rows arrive and again once they are read or the reader is closed.
		/// </summary>
		protected bool closed = true;
		private readonly CommandBehavior behavior;

		protected DbDataReaderBase(CommandBehavior behavior)
		{
			this.behavior = behavior;
		}

		public CommandBehavior CommandBehavior
		{
			get { return behavior; }
		}

		protected bool IsCommandBehavior(CommandBehavior condition)
		{
			return (behavior & condition) == condition;
		}

		/// <summary>
		/// Whether the reader stands on a row.
		/// </summary>
		protected virtual bool IsValidRow
		{
			get { return !closed; }
		}

		public virtual bool EndOfData
		{
			get { return closed; }
		}

		public override bool IsClosed
		{
			get { return closed; }
		}

		public override int Depth
		{
			get { return 0; }
		}

		protected void AssertReaderIsOpen(string operation)
		{
			if (closed)
				throw new InvalidOperationException(string.Format("Invalid attempt to {0} when the reader is closed.", operation));
		}

		protected void AssertReaderHasData()
		{
			if (!IsValidRow)
				throw new InvalidOperationException("No data exists for the row or column.");
		}

		/// <summary>
		/// The base keeps no rows; providers read them and call this first.
		/// </summary>
		public override bool Read()
		{
			return false;
		}

		/// <summary>
		/// The base keeps no results; providers move to the next one and call this first.
		/// </summary>
		public override bool NextResult()
		{
			return false;
		}

		public override bool IsDBNull(int ordinal)
		{
			return GetValue(ordinal) == DBNull.Value;
		}

		public virtual DateTimeOffset GetDateTimeOffset(int ordinal)
		{
			return (DateTimeOffset)GetValue(ordinal);
		}

		public override int GetOrdinal(string name)
		{
			for (int i = 0; i < FieldCount; i++)
				if (string.Equals(GetName(i), name, StringComparison.Ordinal))
					return i;
			for (int i = 0; i < FieldCount; i++)
				if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
					return i;
			throw new IndexOutOfRangeException(name);
		}

		public override object this[int ordinal]
		{
			get { return GetValue(ordinal); }
		}

		public override object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this, IsCommandBehavior(CommandBehavior.CloseConnection));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
		}
	}
}
