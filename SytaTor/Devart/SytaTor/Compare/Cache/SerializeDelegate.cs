namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// Writes a value at buf + offset and returns the bytes written; isByValue is false when the
	/// value goes through its text form.
	/// </summary>
	public unsafe delegate int SerializeDelegate(object val, byte* buf, int offset, bool isByValue);
}
