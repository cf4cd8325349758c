using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A source column compared with a target column.
	/// </summary>
	public class ColumnComparisonObject
	{
		public IDbColumn Source { get; set; }

		public IDbColumn Target { get; set; }
	}
}
