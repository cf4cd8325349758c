using System.Collections.Generic;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// Joins the object models of one load: each to its parent, and their references to the
	/// models they name.
	/// </summary>
	public interface IDbObjectBinder
	{
		void Bind(IEnumerable<IDbObjectModel> models);
	}
}
