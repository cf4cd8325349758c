/*
 * A typed list of SelectTable items over CollectionBase; Add takes only SelectTable and the
 * indexer casts each item back.
 */
using System.Collections;

namespace Devart.Common
{
	/// <summary>
	/// The tables of a SELECT's FROM list.
	/// </summary>
	public sealed class SelectTableCollection : CollectionBase
	{
		private readonly object statement;
		private readonly string prefix;

		public SelectTableCollection(object statement, string prefix)
		{
			this.statement = statement;
			this.prefix = prefix;
		}

		public SelectTable this[int index] { get { return (SelectTable)List[index]; } }

		public int Add(SelectTable table) { return List.Add(table); }
	}
}
