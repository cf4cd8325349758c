using Devart.Shell;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The describe of one side of a data comparison: the object models of the database its
	/// connection names.
	/// </summary>
	public interface IDataAsyncDescriber : IObjectMapper, IAsyncOperation
	{
		void Initialize(ServerObjectSourceConnection connection, IOptionGroup options);

		ServerObjectSourceConnection Connection { get; }
	}
}
