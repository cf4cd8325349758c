using System.Collections.Generic;
using System.Linq;

namespace Devart.Shell
{
	/// <summary>
	/// A document's views by name; a name it has not gives null.
	/// </summary>
	public class DocumentViewCollection : IEnumerable<IDocumentView>
	{
		readonly List<IDocumentView> views = new List<IDocumentView>();

		public IDocumentView this[string name]
		{
			get { return views.FirstOrDefault(v => v.Name == name); }
		}

		public int Count
		{
			get { return views.Count; }
		}

		public void Add(IDocumentView view)
		{
			views.Add(view);
		}

		public IEnumerator<IDocumentView> GetEnumerator()
		{
			return views.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
