/*
 * Sets up the shared name converter for SQL Server names, using square brackets as quotes, a
 * period as separator, the SQL keyword set, and case-sensitive comparison with no case folding.
 * Escape and ClearQuotes are inverses around the closing bracket, and one instance is created on
 * first use of Instance.
 */
using System;
using Devart.SytaTor.Utils;
using System.Globalization;

namespace Devart.SytaTor.MsSql
{
	/// <summary>
	/// Quotes, escapes and validates names of SQL Server schema objects.
	/// </summary>
	public class SqlNameConverter : SchemaObjectNameConverter	
	{
		#region Constructors

		private SqlNameConverter()
		{
			this.identQuoteBegin = '[';
			this.identQuoteEnd = ']';
			this.separator = '.';
			
			this.keywords = SqlKeywordSet.Keywords;
			this.convertToDefaultCase = false;
			this.ignoreCaseForEqual = false;
		}

		#endregion

		#region Overrides of SchemaObjectNameConverter outherwise abstract methods

		protected override bool IsCharValid(char c, int position, bool ignoreCase)
		{
			// Letters and underscore may appear anywhere; digits, '@', '#' and '$' only after the
			// first character, so "a1" passes but "1a" fails.
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_' ||
				position > 0 && ((c >= '0' && c <= '9') || c == '@' || c == '#' || c == '$');
		}

		protected override string ToDefaultCase(string text)
		{
			return text.ToLower(CultureInfo.CurrentCulture);
		}

		protected override string BuildPartName(string namePart)
		{
			// Example: a]b becomes [a]]b].
			return identQuoteBegin + Escape(namePart) + identQuoteEnd;
		}

		protected override bool ClearQuotes(ref string text)
		{
			bool res = base.ClearQuotes(ref text);
			// Turns each "]]" left by the base unquoting back into "]".
			if (text != null)
				text = text.Replace("]]", this.identQuoteEnd.ToString());
			return res;
		}

		#endregion

		#region private string Escape(string text)
		private string Escape(string text)
		{
			const string escapedIdentifireEnd = "]]";
			if (!String.IsNullOrEmpty(text))
				return text.Replace(this.identQuoteEnd.ToString(), escapedIdentifireEnd);

			return text;
		}
		#endregion

		private static SqlNameConverter instance;

		public new static SqlNameConverter Instance
		{
			get
			{
				if (instance == null)
					instance = new SqlNameConverter();
				return instance;
			}
		}
	}
}
