using System.Collections.Generic;
using Devart.Common.Threading;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// Reads the object models of a source (a database described through its catalog).
	/// </summary>
	public interface IObjectMapper
	{
		IList<IDbObjectModel> Load(IPropertiesCache cache, RepositoryOptions options, IProgress progress = null);
	}
}
