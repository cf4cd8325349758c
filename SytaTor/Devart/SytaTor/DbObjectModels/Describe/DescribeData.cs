/*
 * Holds the state of one describe run: the delegate that produces the queries, the list that row
 * readers fill with object models, and root objects keyed by type so later rows can find them.
 * Setting a root again under the same key replaces the earlier one, and a lookup for an absent key
 * returns null instead of throwing.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Devart.SytaTor;
using Devart.Shell.Common;

namespace Devart.SytaTor.DbObjectModels.Describe
{
	public class DescribeData
	{
		private Dictionary<BitSet, IDbObjectModel> roots;
		private GetQueriesDelagate getQueriesMethod;
		private List<IDbObjectModel> objects;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DescribeData(GetQueriesDelagate getQueriesMethod)
		{
			Objects = new List<IDbObjectModel>();
			roots = new Dictionary<BitSet, IDbObjectModel>();
			this.getQueriesMethod = getQueriesMethod;
		}

		public GetQueriesDelagate GetQueriesMethod
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return getQueriesMethod;
			}
		}

		public List<IDbObjectModel> Objects
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return objects;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				objects = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clear()
		{
			// Only drops the references, so a caller already holding the Objects list keeps it
			// intact. Afterwards GetRootObject and SetRootObject would hit a null dictionary.
			roots = null;
			Objects = null;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDbObjectModel GetRootObject(BitSet type)
		{
			IDbObjectModel ret = null;
			roots.TryGetValue(type, out ret);
			return ret;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRootObject(BitSet type, IDbObjectModel root)
		{
			roots[type] = root;
		}
	}
}
