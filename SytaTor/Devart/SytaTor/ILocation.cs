namespace Devart.SytaTor
{
	/// <summary>
	/// Where an object model was read from.
	/// </summary>
	public interface ILocation
	{
	}
}
