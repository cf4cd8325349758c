using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// An index of a compared table: the columns it covers.
	/// </summary>
	public interface IDbIndex : IDbObject
	{
		IList<IDbColumn> Columns { get; }
	}
}
