/*
 * Keeps a command's parameters in one list in insertion order, reachable by position or by name.
 * Every name lookup goes through IndexOf(string), which drops any leading ':' or '@' and compares
 * the rest with each parameter's BareName ignoring case, so ":Id", "@id" and "ID" find the same
 * entry. The DbParameterCollection overrides cast their object arguments to PgSqlParameter and
 * work on the same list. The name-based members that need an existing entry go through
 * CheckedIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// The parameters of a PgSqlCommand; names match without regard to case or a ':'/'@' prefix.
	/// </summary>
	public sealed class PgSqlParameterCollection : DbParameterCollection
	{
		private readonly List<PgSqlParameter> items = new List<PgSqlParameter>();
		private readonly object syncRoot = new object();

		public new PgSqlParameter this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public new PgSqlParameter this[string name]
		{
			get { return items[CheckedIndex(name)]; }
			set { items[CheckedIndex(name)] = value; }
		}

		/// <summary>
		/// The name indexer, RemoveAt(string) and SetParameter(string) all use this, so a missing
		/// name always throws IndexOutOfRangeException. Contains(string) and IndexOf(string) report
		/// a missing name as false or -1 instead.
		/// </summary>
		private int CheckedIndex(string name)
		{
			int index = IndexOf(name);
			if (index < 0)
				throw new IndexOutOfRangeException(ErrorMessages.GetString("ParameterNotFound", name));
			return index;
		}

		public PgSqlParameter Add(PgSqlParameter parameter)
		{
			items.Add(parameter);
			return parameter;
		}

		public PgSqlParameter Add(string name, PgSqlType type)
		{
			return Add(new PgSqlParameter(name, type));
		}

		public PgSqlParameter AddWithValue(string name, object value)
		{
			return Add(new PgSqlParameter(name, value));
		}

		/// <summary>
		/// Returns the new entry's position, which is Count - 1 after the add. An argument of
		/// another type fails on the cast and nothing is added.
		/// </summary>
		public override int Add(object value)
		{
			Add((PgSqlParameter)value);
			return items.Count - 1;
		}

		/// <summary>
		/// Each element goes through Add(object), so an element of the wrong type throws after the
		/// elements before it have already been added.
		/// </summary>
		public override void AddRange(Array values)
		{
			foreach (object value in values)
				Add(value);
		}

		public override void Clear() { items.Clear(); }

		public override bool Contains(object value) { return items.Contains(value as PgSqlParameter); }

		public override bool Contains(string value) { return IndexOf(value) >= 0; }

		public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }

		public override int Count { get { return items.Count; } }

		public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }

		public override int IndexOf(object value) { return items.IndexOf(value as PgSqlParameter); }

		public override int IndexOf(string parameterName)
		{
			// TrimStart removes every leading ':' and '@', so "::x" and "@x" both look for "x",
			// and a null name looks for the empty string. With duplicate names the first match in
			// list order wins.
			string bare = (parameterName ?? string.Empty).TrimStart(':', '@');
			for (int i = 0; i < items.Count; i++)
				if (string.Equals(items[i].BareName, bare, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		public override void Insert(int index, object value) { items.Insert(index, (PgSqlParameter)value); }

		public override void Remove(object value) { items.Remove((PgSqlParameter)value); }

		public override void RemoveAt(int index) { items.RemoveAt(index); }

		public override void RemoveAt(string parameterName) { items.RemoveAt(CheckedIndex(parameterName)); }

		/// <summary>
		/// IsSynchronized is false, so callers that share the collection across threads must lock
		/// on this object themselves.
		/// </summary>
		public override object SyncRoot { get { return syncRoot; } }

		public override bool IsFixedSize { get { return false; } }

		public override bool IsReadOnly { get { return false; } }

		public override bool IsSynchronized { get { return false; } }

		protected override DbParameter GetParameter(int index) { return items[index]; }

		protected override DbParameter GetParameter(string parameterName) { return this[parameterName]; }

		protected override void SetParameter(int index, DbParameter value) { items[index] = (PgSqlParameter)value; }

		protected override void SetParameter(string parameterName, DbParameter value) { items[CheckedIndex(parameterName)] = (PgSqlParameter)value; }
	}
}
