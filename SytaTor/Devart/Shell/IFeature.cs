namespace Devart.Shell
{
	/// <summary>
	/// A feature registered by name in the root container when the program has it.
	/// </summary>
	public interface IFeature
	{
	}
}
