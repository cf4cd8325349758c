using System.Collections;
using Devart.Shell;
using JallaRel.Data;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// An object whose children are read from the server.
	/// </summary>
	public interface IContainerObject
	{
		/// <summary>
		/// Adds the children to list, read again when force is set; command, when given, runs the
		/// query on its connection.
		/// </summary>
		void CreateChildren(IList list, IDbCommandExtension command, bool force, SchemaType schemaType, IAsyncOperation asyncOperation);
	}
}
