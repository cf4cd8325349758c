/*
 * Holds a statement's SELECT columns as a typed list and mirrors removals into a
 * SelectStatementCollection node built with the same prefix. Add overloads build a SelectColumn,
 * optionally wrapping each name part in the statement's quote marks, then append it through
 * Add(SelectColumn). OnRemove records each deleted position on the node, and clearing removes
 * items one at a time so that hook runs for every column.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace JallaRel.Common
{
	#region SelectColumnCollection

	[ListBindable(false)]
	public sealed class SelectColumnCollection : CollectionBase, IList
	{
		private readonly bool isQuotedName;
		private SelectStatement selectStatement = null;
		private SelectStatementCollection c;

		/// <summary>
		/// GetQuotedString reads QuoteStart and QuoteEnd from the statement passed here on every
		/// quoted Add.
		/// </summary>
		internal SelectColumnCollection(SelectStatement ss, string prefix, bool quotedName)
		{
			this.c = new SelectStatementCollection(this, prefix);
			this.isQuotedName = quotedName;
			this.selectStatement = ss;
		}

		public SelectColumn this[int index]
		{
			get
			{
				return ((SelectColumn)List[index]);
			}
			set
			{
				SelectColumn sc = (SelectColumn)List[index];
				// A replacement for a column whose index is set inherits its index and tableIndex
				// and is marked not bound, so the slot keeps its position data.
				if (sc.index != -1)
				{
					value.index = sc.index;
					value.tableIndex = sc.tableIndex;
					value.setNotBinded();
				}
				List[index] = value;
			}
		}

		public SelectColumn Add(string name)
		{
			SelectColumn col = new SelectColumn(name);
			Add(col);
			return col;
		}

		public SelectColumn Add(string name, bool quote)
		{
			SelectColumn col = new SelectColumn(quote ? GetQuotedString(name) : name);
			Add(col);
			return col;
		}

		public SelectColumn Add(string schema, string table, string name, string alias)
		{
			SelectColumn col = new SelectColumn(schema, table, name, alias);
			Add(col);
			return col;
		}

		public SelectColumn Add(string schema, string table, string name, string alias, bool quote)
		{
			SelectColumn col = new SelectColumn(quote ? GetQuotedString(schema) : schema,
				quote ? GetQuotedString(table) : table, quote ? GetQuotedString(name) : name,
				quote ? GetQuotedString(alias) : alias);
			Add(col);
			return col;
		}

		public SelectColumn Add(string database, string schema, string table, string name, string alias)
		{
			SelectColumn col = new SelectColumn(database, schema, table, name, alias);
			Add(col);
			return col;
		}

		public SelectColumn Add(string database, string schema, string table, string name, string alias, bool quote)
		{
			SelectColumn col = new SelectColumn(quote ? GetQuotedString(database) : database,
				quote ? GetQuotedString(schema) : schema, quote ? GetQuotedString(table) : table,
				quote ? GetQuotedString(name) : name, quote ? GetQuotedString(alias) : alias);
			Add(col);
			return col;
		}


		public int Add(SelectColumn value)
		{
			return (List.Add(value));
		}

		public void Insert(int index, SelectColumn value)
		{
			List.Insert(index, value);
		}

		public int IndexOf(SelectColumn value)
		{
			return (List.IndexOf(value));
		}

		public bool Contains(SelectColumn value)
		{
			return (List.Contains(value));
		}

		/// <summary>
		/// Builds a deletion record for position index: before the last bound node it spans this
		/// node's index to the next node's index, otherwise the previous node's tableIndex to this
		/// node's tableIndex. Example: with four nodes and the last bound at 2, index 0 takes
		/// whole[0].index and whole[1].index, while index 2 takes whole[1].tableIndex and
		/// whole[2].tableIndex.
		/// </summary>
		internal static void CreateStatement(IList whole, IList deletedPart, int index)
		{
			SelectStatementNode node = new SelectStatementNode();

			// Stays at Count when no node is bound.
			int swape = whole.Count;

			for (int i = whole.Count - 1; i > -1; i--)
				if (((SelectStatementNode)whole[i]).Binded)
				{
					swape = i;
					break;
				}

			if (index + 1 < swape)
			{
				node.index = ((SelectStatementNode)whole[index]).index;
				node.tableIndex = ((SelectStatementNode)whole[index + 1]).index;
			}
			else if (index > 0)
			{
				node.index = ((SelectStatementNode)whole[index - 1]).tableIndex;
				node.tableIndex = ((SelectStatementNode)whole[index]).tableIndex;
			}
			else
			{
				node.index = ((SelectStatementNode)whole[index]).index;
				node.tableIndex = ((SelectStatementNode)whole[index]).tableIndex;
			}

			deletedPart.Add(node);
		}

		public void Remove(SelectColumn value)
		{
			// A column not in the list gives -1, which RemoveAt rejects with
			// ArgumentOutOfRangeException.
			RemoveAt(IndexOf(value));
		}

		protected override void OnRemove(int index, object value)
		{
			// Removing the last column marks the node not bound before the deletion is recorded.
			if (Count == 1)
				CollectionNode.Node.setNotBinded();
			CollectionNode.AddDeleted(index);
		}

		protected override void OnClear()
		{
			// Each RemoveAt runs OnRemove, so every deletion is recorded before the base class
			// empties the list.
			while (this.Count > 0)
				RemoveAt(0);
		}

		public void CopyTo(SelectColumn[] array, int index)
		{
			List.CopyTo(array, index);
		}

		internal void AddRange(System.Collections.ICollection col)
		{
			// Writes to InnerList, so the OnValidate and OnInsert hooks do not run.
			this.InnerList.AddRange(col);
		}

		private string GetQuotedString(string name)
		{
			return selectStatement.QuoteStart + name + selectStatement.QuoteEnd;
		}

		public SelectStatementCollection CollectionNode
		{
			get
			{
				return c;
			}
		}

		public override string ToString()
		{
			return GetType().FullName + " (" + CollectionNode.SqlPrefix + ") Count: " + Count;
		}
	}
	#endregion
}
