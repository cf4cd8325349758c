using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Gives the tables of one side of a comparison as the comparison sees them.
	/// </summary>
	public interface IDbObjectsMetadataProvider
	{
		IList<IDbTable> GetTables(IMetadataProvider provider, IOptionGroup options);
	}
}
