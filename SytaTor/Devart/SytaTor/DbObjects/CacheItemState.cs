namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// How an object came into the object cache of a connection: read new, or read again.
	/// </summary>
	public enum CacheItemState
	{
		Retrieved,
		Recreated
	}
}
