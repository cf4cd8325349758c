/*
 * Holds a PostgreSQL array as a .NET Array plus its element type, and converts it to and from
 * PostgreSQL's brace text form. ToString walks the array one dimension at a time through the
 * recursive Append and formats each leaf with FormatElement. Parse works in three passes:
 * ParseLevel builds nested ArrayLists, the dimension lengths are read off the first item at each
 * depth, and Fill copies the leaves into a new zero-based Array. Null is the instance with no
 * array, so IsNull is true and Rank is 0.
 */
using System;
using System.Collections;
using System.Text;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A PostgreSQL array: a .NET array of its elements (of any rank) and the element type.
	/// </summary>
	[Serializable]
	public class PgSqlArray
	{
		/// <summary>
		/// Shared null value; because its array field is null, ToString on it returns an empty
		/// string.
		/// </summary>
		public static readonly PgSqlArray Null = new PgSqlArray();

		private readonly Array value;
		private readonly PgSqlType itemType;

		private PgSqlArray()
		{
		}

		public PgSqlArray(Array value, PgSqlType itemType)
		{
			this.value = value;
			this.itemType = itemType;
		}

		public bool IsNull { get { return value == null; } }

		public Array Value { get { return value; } }

		public PgSqlType ItemType { get { return itemType; } }

		public int Rank { get { return value == null ? 0 : value.Rank; } }

		/// <summary>
		/// PostgreSQL's text form, such as {1,2,NULL} or {{"a b",c},{d,e}}.
		/// </summary>
		public override string ToString()
		{
			if (value == null)
				return string.Empty;
			StringBuilder text = new StringBuilder();
			// Holds one index slot per dimension, overwritten in place as the recursion descends;
			// dimension 0 opens the outermost brace.
			Append(text, new int[value.Rank], 0);
			return text.ToString();
		}

		private void Append(StringBuilder text, int[] index, int dimension)
		{
			text.Append('{');
			int length = value.GetLength(dimension);
			for (int i = 0; i < length; i++)
			{
				if (i > 0)
					text.Append(',');
				// The lower bound is added, so arrays that do not start at 0 are read correctly;
				// with lower bound 1 and length 3, the indexes visited are 1, 2 and 3.
				index[dimension] = i + value.GetLowerBound(dimension);
				// Every dimension but the last opens another brace group, and only the last one
				// writes elements, so a 2x2 array gives {{a,b},{c,d}}.
				if (dimension + 1 < value.Rank)
					Append(text, index, dimension + 1);
				else
					text.Append(FormatElement(value.GetValue(index)));
			}
			text.Append('}');
		}

		private string FormatElement(object item)
		{
			if (item == null || item == DBNull.Value)
				return "NULL";
			// Every non-null element is quoted and has backslash and double quote escaped with a
			// backslash, so commas, braces and spaces survive; a b is written "a b".
			string text = PgSqlUtils.ParamValueToStr(Encoding.UTF8, itemType, item, false, false);
			return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		/// <summary>
		/// Reads the text form; each element's text goes through convert (null for NULL).
		/// </summary>
		internal static PgSqlArray Parse(string text, PgSqlType itemType, Type elementType, Converter<string, object> convert)
		{
			// pos indexes the opening brace. With a bound prefix such as [0:2]={1,2,3}, pos
			// becomes 6, just after '=', and the stated bound is not kept because Fill writes from
			// index 0.
			int pos = 0;
			// An explicit lower bound prefix such as "[0:2]=" is skipped.
			if (text.StartsWith("["))
				pos = text.IndexOf('=') + 1;
			bool hasNull = false;
			ArrayList top = ParseLevel(text, ref pos, convert, ref hasNull);
			ArrayList lengths = new ArrayList();
			object level = top;
			// Lengths come from the first item at each depth, so the text has to be rectangular;
			// {{1,2},{3,4},{5,6}} gives dims 3 and 2, and an empty {} gives one dimension of
			// length 0.
			while (level is ArrayList)
			{
				ArrayList list = (ArrayList)level;
				lengths.Add(list.Count);
				level = list.Count > 0 ? list[0] : null;
			}
			int[] dims = (int[])lengths.ToArray(typeof(int));
			// Elements of a value type are held as nullable ones where the array has a NULL.
			Array array = Array.CreateInstance(hasNull && elementType.IsValueType ? typeof(Nullable<>).MakeGenericType(elementType) : elementType, dims);
			Fill(array, top, new int[dims.Length], 0);
			return new PgSqlArray(array, itemType);
		}

		/// <summary>
		/// Writes the nested lists into the array at zero-based positions, one recursion level per
		/// dimension, and reuses the shared index array.
		/// </summary>
		private static void Fill(Array array, ArrayList list, int[] index, int dimension)
		{
			for (int i = 0; i < list.Count; i++)
			{
				index[dimension] = i;
				if (dimension + 1 < array.Rank)
					Fill(array, (ArrayList)list[i], index, dimension + 1);
				else
					array.SetValue(list[i], index);
			}
		}

		private static ArrayList ParseLevel(string text, ref int pos, Converter<string, object> convert, ref bool hasNull)
		{
			ArrayList items = new ArrayList();
			// Called with pos on a '{' and returns with pos just past the matching '}'; commas and
			// whitespace between items are skipped.
			pos++; // '{'
			while (pos < text.Length)
			{
				char c = text[pos];
				if (c == '}')
				{
					pos++;
					break;
				}
				if (c == ',' || char.IsWhiteSpace(c))
				{
					pos++;
					continue;
				}
				if (c == '{')
				{
					items.Add(ParseLevel(text, ref pos, convert, ref hasNull));
					continue;
				}
				StringBuilder item = new StringBuilder();
				bool quoted = c == '"';
				if (quoted)
				{
					pos++;
					// Inside quotes a backslash makes the next character literal, so \" and \\ are
					// read as " and \.
					while (text[pos] != '"')
					{
						if (text[pos] == '\\')
							pos++;
						item.Append(text[pos++]);
					}
					pos++;
				}
				else
				{
					// An unquoted item runs to the next comma or closing brace, and any whitespace
					// inside it is kept.
					while (text[pos] != ',' && text[pos] != '}')
						item.Append(text[pos++]);
				}
				string element = item.ToString();
				// Only an unquoted NULL is a null element; a quoted "NULL" is passed to convert as
				// a four-letter string.
				bool isNull = !quoted && element == "NULL";
				hasNull |= isNull;
				items.Add(isNull ? null : convert(element));
			}
			return items;
		}
	}
}
