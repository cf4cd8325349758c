using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using Devart.Shell;
using Devart.SytaTor.LanguageService;

namespace Devart.SytaTor
{
	/// <summary>
	/// Quotes, unquotes and joins names of schema objects. A dialect sets the quote characters and
	/// the letters a name may hold unquoted; a reserved word of the dialect's syntax schema is
	/// quoted too.
	/// </summary>
	public abstract class SchemaObjectNameConverter : ISchemaObjectNameConverter
	{
		protected char identQuoteBegin;
		protected char identQuoteEnd;
		protected char separator;
		/// <summary>
		/// Unquoted names are changed to the default case, so their letters may be of any case.
		/// </summary>
		protected bool convertToDefaultCase;
		protected bool ignoreCaseForEqual;

		readonly IIocContainer container;

		protected SchemaObjectNameConverter(IIocContainer container)
		{
			this.container = container;
		}

		public virtual string ToDefaultCase(string text)
		{
			return text.ToLowerInvariant();
		}

		/// <summary>
		/// A letter that may begin an unquoted name.
		/// </summary>
		protected abstract bool IsAllowedLetter(char c, bool ignoreCase);

		/// <summary>
		/// A letter outside ASCII that may stand in an unquoted name.
		/// </summary>
		protected virtual bool IsAllowedLetterEx(char c, bool ignoreCase)
		{
			return char.IsLetter(c);
		}

		protected virtual char? GetStartQuote(QuoteKind quoteKind)
		{
			return quoteKind == QuoteKind.QuoteAssured ? (char?)identQuoteBegin : null;
		}

		/// <summary>
		/// Whether the name may stand unquoted: allowed letters, digits, _ and $ after the first
		/// character, and no reserved word.
		/// </summary>
		protected virtual bool IsRegular(string name)
		{
			for (int i = 0; i < name.Length; i++)
			{
				char c = name[i];
				bool allowed = IsAllowedLetter(c, convertToDefaultCase) || c > 127 && IsAllowedLetterEx(c, convertToDefaultCase)
					|| i > 0 && (char.IsDigit(c) || c == '$');
				if (!allowed)
					return false;
			}
			ISyntaxSchema schema = container.IsRegistered<ISyntaxSchema>() ? container.Resolve<ISyntaxSchema>() : null;
			return schema == null || (schema.GetCategories(schema.FindToken(name, 0, name.Length)) & TokenCategory.Reserved) == 0;
		}

		public virtual string Validate(string name, ValidateOptions options)
		{
			if (string.IsNullOrEmpty(name) || IsRegular(name))
				return name;
			char? quote = GetStartQuote(QuoteKind.QuoteAssured);
			if (quote == null)
				return name;
			string end = identQuoteEnd.ToString();
			return quote + name.Replace(end, end + end) + end;
		}

		public virtual string Validate(string name, bool fullName)
		{
			if (!fullName)
				return Validate(name, ValidateOptions.None);
			string[] parts = Split(name);
			for (int i = 0; i < parts.Length; i++)
				parts[i] = Validate(parts[i], ValidateOptions.None);
			return string.Join(separator.ToString(), parts);
		}

		public virtual string[] Split(string name)
		{
			List<string> parts = new List<string>();
			StringBuilder part = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < (name ?? string.Empty).Length; i++)
			{
				char c = name[i];
				if (quoted && c == identQuoteEnd && i + 1 < name.Length && name[i + 1] == identQuoteEnd)
					part.Append(name[++i]);
				else if (c == (quoted ? identQuoteEnd : identQuoteBegin))
					quoted = !quoted;
				else if (!quoted && c == separator)
				{
					parts.Add(part.ToString());
					part.Length = 0;
				}
				else
					part.Append(c);
			}
			parts.Add(part.ToString());
			return parts.ToArray();
		}

		/// <summary>
		/// Removes the quotes begin and end around the text. Returns false when the text begins with
		/// a quote that is not closed at its end.
		/// </summary>
		protected bool ClearQuotes(ref string text, char begin, char end)
		{
			if (string.IsNullOrEmpty(text) || text[0] != begin)
				return true;
			if (text.Length < 2 || text[text.Length - 1] != end)
				return false;
			text = text.Substring(1, text.Length - 2);
			return true;
		}

		protected virtual bool ClearQuotes(ref string text)
		{
			bool valid = ClearQuotes(ref text, identQuoteBegin, identQuoteEnd);
			text = ClearDoubleIdentQuote(text);
			return valid;
		}

		protected virtual string ClearDoubleIdentQuote(string name)
		{
			string end = identQuoteEnd.ToString();
			return string.IsNullOrEmpty(name) ? name : name.Replace(end + end, end);
		}

		/// <summary>
		/// The text of an SQL string literal: without its single quotes, with doubled quotes made
		/// single. Other text is returned as it is.
		/// </summary>
		public virtual string ClearStringQuotes(string text)
		{
			if (string.IsNullOrEmpty(text) || text.Length < 2 || text[0] != '\'' || text[text.Length - 1] != '\'')
				return text;
			return text.Substring(1, text.Length - 2).Replace("''", "'");
		}

		public virtual string GenerateFullName(NameValueCollection parts, bool validate)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < parts.Count; i++)
			{
				if (i > 0)
					sb.Append(separator);
				sb.Append(validate ? Validate(parts[i], ValidateOptions.DoubleIdentQuote) : parts[i]);
			}
			return sb.ToString();
		}

		public string ClearQuotes(string name)
		{
			ClearQuotes(ref name);
			return name;
		}

		public int Compare(string name1, string name2, ValidateOptions options)
		{
			if (name1 == null || name2 == null)
				return string.CompareOrdinal(name1, name2);
			return string.CompareOrdinal(Validate(name1, options), Validate(name2, options));
		}
	}
}
