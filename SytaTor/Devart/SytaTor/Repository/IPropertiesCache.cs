namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// Properties of object models kept from an earlier load.
	/// </summary>
	public interface IPropertiesCache
	{
	}
}
