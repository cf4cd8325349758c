/*
 * Signature for callbacks that consume an IDataReader along with server information and return
 * nothing.
 */
using Devart.SytaTor;
using System.Data;
namespace Devart.SytaTor.DbObjectModels.Describe {
	public delegate void ReadMetaDataDelegate(IDataReader reader, IServerInformation serverInformation);
}
