namespace Devart.SytaTor
{
	/// <summary>
	/// Names shared by the products; each product's class adds its own.
	/// </summary>
	public class CommonCommandGroups
	{
	}
}
