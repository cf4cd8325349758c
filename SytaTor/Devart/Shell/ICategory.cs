namespace Devart.Shell
{
	/// <summary>
	/// A category of connections (development, production, ...).
	/// </summary>
	public interface ICategory
	{
		string Name { get; }
	}
}
