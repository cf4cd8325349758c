namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// One object model to load again.
	/// </summary>
	public class ModelLoadUpInfo
	{
	}
}
