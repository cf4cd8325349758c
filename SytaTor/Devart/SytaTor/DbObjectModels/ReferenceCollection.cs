using System.Collections;
using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// The references of an object model. A reference kept under a key (references["Index"]) is
	/// one with that Description; setting a key replaces the reference held under it.
	/// </summary>
	public class ReferenceCollection : IEnumerable<IDbObjectReference>
	{
		private readonly List<IDbObjectReference> items = new List<IDbObjectReference>();

		public IDbObjectReference this[string key]
		{
			get { return items.Find(r => r.Description == key); }
			set
			{
				items.RemoveAll(r => r.Description == key);
				if (value == null)
					return;
				value.Description = key;
				items.Add(value);
			}
		}

		public int Count
		{
			get { return items.Count; }
		}

		public void Add(IDbObjectReference reference)
		{
			items.Add(reference);
		}

		public IEnumerator<IDbObjectReference> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
