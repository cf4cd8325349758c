/*
 * A typed list of SelectColumn items over CollectionBase. Add accepts only SelectColumn and the
 * indexer casts each stored item back. The constructor arguments are only stored.
 */
using System.Collections;

namespace Devart.Common
{
	/// <summary>
	/// The items of a SELECT list.
	/// </summary>
	public sealed class SelectColumnCollection : CollectionBase
	{
		private readonly object statement;
		private readonly string prefix;
		private readonly bool quotedNames;

		public SelectColumnCollection(object statement, string prefix, bool quotedNames)
		{
			this.statement = statement;
			this.prefix = prefix;
			this.quotedNames = quotedNames;
		}

		public SelectColumn this[int index] { get { return (SelectColumn)List[index]; } }

		public int Add(SelectColumn column) { return List.Add(column); }
	}
}
