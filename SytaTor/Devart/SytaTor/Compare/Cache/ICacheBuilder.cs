using System.Data;

namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// Lays out the records of a compared object from the two sides' reader schemas.
	/// </summary>
	public interface ICacheBuilder
	{
		IDataSerializer Serializer { get; }

		CacheColumnsInfo Build(DataTable sourceSchema, int[] sourceIndexes, DataTable targetSchema, int[] targetIndexes);
	}
}
