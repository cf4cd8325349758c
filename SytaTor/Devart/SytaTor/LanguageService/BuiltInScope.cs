using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.Repository.Obsolete;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// The declarations a dialect has built in: its functions, from the syntax schema's words of
	/// the Function category.
	/// </summary>
	public class BuiltInScope
	{
		/// <summary>
		/// The declaration kind of a function.
		/// </summary>
		public const long FunctionKind = 1024L;

		sealed class DeclarationList : List<string>, IDeclarationList
		{
			public DeclarationList(IEnumerable<string> names) : base(names)
			{
			}
		}

		readonly List<KeyValuePair<string, long>> declarations = new List<KeyValuePair<string, long>>();

		public BuiltInScope(TokenTree tokens, TokenCategory[] categories)
		{
			foreach (KeyValuePair<string, ushort> token in tokens)
			{
				if ((categories[token.Value] & TokenCategory.Function) != 0)
					declarations.Add(new KeyValuePair<string, long>(token.Key, FunctionKind));
			}
		}

		/// <summary>
		/// The names of the declarations of the given kinds that match the pattern: "*" matches
		/// every name, "ab*" the names that begin with ab, any other pattern the name itself.
		/// </summary>
		public IDeclarationList Search(string pattern, long kinds, bool caseSensitive)
		{
			StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			bool prefix = pattern.EndsWith("*");
			string text = prefix ? pattern.Substring(0, pattern.Length - 1) : pattern;
			return new DeclarationList(declarations
				.Where(d => (d.Value & kinds) != 0 && (prefix ? d.Key.StartsWith(text, comparison) : string.Equals(d.Key, text, comparison)))
				.Select(d => d.Key));
		}
	}
}
