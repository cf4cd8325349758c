namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// An object whose name the server made up, not the user.
	/// </summary>
	public interface IDbSystemNamedObject
	{
		bool IsSystemNamed { get; set; }
	}
}
