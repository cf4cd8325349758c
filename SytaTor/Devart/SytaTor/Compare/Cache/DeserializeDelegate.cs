namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// Reads back a value written at buf + offset.
	/// </summary>
	public unsafe delegate object DeserializeDelegate(byte* buf, int offset, long bufSize);
}
