using System.Collections.Generic;

namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// The cache layout of a compared object's records: one entry per compared column, in the
	/// order the columns are read.
	/// </summary>
	public class CacheColumnsInfo
	{
		private readonly List<CacheColumnInfo> columns = new List<CacheColumnInfo>();

		public IList<CacheColumnInfo> Columns
		{
			get { return columns; }
		}
	}
}
