/*
 * Signature for callbacks that build a list of describe queries from server information.
 */
using Devart.SytaTor;
using System.Collections.Generic;
namespace Devart.SytaTor.DbObjectModels.Describe {
	public delegate IList<DescribeObjectsQuery> GetQueriesDelagate(IServerInformation serverInformation);
}
