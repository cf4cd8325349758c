/*
 * Holds one value of a composite type as an array with one slot per attribute of its PgSqlRowType,
 * in the type's attribute order. Slots start as DBNull and every setter turns null into DBNull, so
 * a slot never holds null. Parse turns the server's text form into a row: it recurses for
 * attributes that are themselves composite and hands the others to a ColumnReader. ToString writes
 * the text form back, quoting every non-null value.
 */
using System;
using System.Text;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A value of a composite type: one value per attribute.
	/// </summary>
	[Serializable]
	public sealed class PgSqlRow
	{
		private readonly PgSqlRowType rowType;
		private readonly object[] values;

		public PgSqlRow(PgSqlRowType rowType)
		{
			this.rowType = rowType;
			values = new object[rowType.Attributes.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = DBNull.Value;
		}

		public PgSqlRowType RowType { get { return rowType; } }

		public object this[int index]
		{
			get { return values[index]; }
			set { values[index] = value ?? DBNull.Value; }
		}

		public object this[string name]
		{
			get { return values[IndexOf(name)]; }
			set { values[IndexOf(name)] = value ?? DBNull.Value; }
		}

		public object this[PgSqlAttribute attribute]
		{
			get { return values[rowType.Attributes.IndexOf(attribute)]; }
			set { values[rowType.Attributes.IndexOf(attribute)] = value ?? DBNull.Value; }
		}

		/// <summary>
		/// Looks the name up in the row type's attribute collection. An unknown name throws
		/// ArgumentException naming the type, not an index error.
		/// </summary>
		private int IndexOf(string name)
		{
			int index = rowType.Attributes.IndexOf(name);
			if (index < 0)
				throw new ArgumentException("No attribute " + name + " in " + rowType.Name + ".");
			return index;
		}

		/// <summary>
		/// The attribute's value; values are kept as the provider types where there are ones.
		/// </summary>
		public object GetPgSqlValue(PgSqlAttribute attribute)
		{
			return this[attribute];
		}

		/// <summary>
		/// Reads the text form "(1,"a b",,(2,x))"; an empty field is NULL.
		/// </summary>
		internal static PgSqlRow Parse(string text, PgSqlRowType rowType, PgSqlConnection connection, ConnectionContext context)
		{
			PgSqlRow row = new PgSqlRow(rowType);
			// Position 1 skips the opening '('. Each field runs to the next ',' or to a ')' that
			// is the last character, and the pos++ after the loop steps over that separator.
			// Example: "(1,"a b",,x)" with four attributes gives 1, then a b, then an empty field
			// left as DBNull, then x.
			int pos = 1;
			for (int i = 0; i < rowType.Attributes.Count; i++)
			{
				StringBuilder item = new StringBuilder();
				bool quoted = false, any = false;
				while (pos < text.Length && text[pos] != ',' && !(text[pos] == ')' && pos == text.Length - 1))
				{
					any = true;
					if (text[pos] == '"')
					{
						quoted = true;
						pos++;
						// Inside quotes a backslash is dropped and the character after it kept,
						// and a pair of double quotes yields one. The loop ends at a double quote
						// not followed by another, and the pos++ below steps past it.
						while (!(text[pos] == '"' && (pos + 1 >= text.Length || text[pos + 1] != '"')))
						{
							if (text[pos] == '\\' || text[pos] == '"')
								pos++;
							item.Append(text[pos++]);
						}
						pos++;
					}
					else
						item.Append(text[pos++]);
				}
				pos++;
				// A field with no characters at all keeps the DBNull set by the constructor. A
				// quoted empty string ("") is read as an empty value instead.
				if (!any && !quoted)
					continue;
				PgSqlAttribute attribute = rowType.Attributes[i];
				if (attribute.RowType != null)
				{
					row.values[i] = Parse(item.ToString(), attribute.RowType, connection, context);
					continue;
				}
				ColumnReader reader = ColumnReader.Create(connection, attribute.SqlType, attribute.Oid, true, context);
				// bytea fields arrive as hex text and are turned into raw bytes. Every other type
				// reaches the reader as the UTF-8 bytes of its text.
				byte[] bytes = attribute.SqlType == PgSqlType.ByteA ? ColumnReader.HexToBytes(item.ToString()) : Encoding.UTF8.GetBytes(item.ToString());
				row.values[i] = reader.Deserialize(bytes, 0, bytes.Length);
			}
			return row;
		}

		/// <summary>
		/// PostgreSQL's text form of the value.
		/// </summary>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder("(");
			// A null slot writes nothing between its commas, which Parse reads back as DBNull.
			// Other values are always quoted, with backslashes and quotes doubled: the values 1,
			// DBNull and a"b give ("1",,"a""b").
			for (int i = 0; i < values.Length; i++)
			{
				if (i > 0)
					text.Append(',');
				if (values[i] == DBNull.Value)
					continue;
				string item = PgSqlUtils.ParamValueToStr(Encoding.UTF8, rowType.Attributes[i].SqlType, values[i], false, false);
				text.Append('"').Append(item.Replace("\\", "\\\\").Replace("\"", "\"\"")).Append('"');
			}
			return text.Append(')').ToString();
		}
	}
}
