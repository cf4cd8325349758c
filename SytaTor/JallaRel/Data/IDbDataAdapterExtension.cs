using System.Data;

namespace JallaRel.Data
{
	/// <summary>
	/// A provider's data adapter.
	/// </summary>
	public interface IDbDataAdapterExtension : IDbDataAdapter
	{
	}
}
