namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// The store of the records of a comparison; values too large for a record are kept beside
	/// them and the record holds where.
	/// </summary>
	public interface IRecordsCache
	{
		long WriteBlob(byte[] data);

		byte[] ReadBlob(long position, int length);
	}
}
