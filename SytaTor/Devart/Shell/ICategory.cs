namespace Devart.Shell
{
	/// <summary>
	/// A category of connections (development, production, ...).
	/// </summary>
	public interface ICategory
	{
		System.Guid Id { get; }

		string Name { get; }
	}
}
