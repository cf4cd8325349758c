using System;
using System.Collections;
using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// The token numbers of a language's words and symbols by their text. Lookups ignore case.
	/// </summary>
	public class TokenTree : IEnumerable<KeyValuePair<string, ushort>>
	{
		readonly Dictionary<string, ushort> tokens = new Dictionary<string, ushort>(StringComparer.OrdinalIgnoreCase);

		public ushort this[string text]
		{
			get { return tokens[text]; }
			set { tokens[text] = value; }
		}

		/// <summary>
		/// The token number of the text's part from start, or 0 when it is no token.
		/// </summary>
		public int Find(string text, int start, int length)
		{
			ushort token;
			return tokens.TryGetValue(text.Substring(start, length), out token) ? token : 0;
		}

		public IEnumerator<KeyValuePair<string, ushort>> GetEnumerator()
		{
			return tokens.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
