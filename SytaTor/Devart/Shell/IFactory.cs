namespace Devart.Shell
{
	/// <summary>
	/// Makes objects by key.
	/// </summary>
	public interface IFactory
	{
		object CreateObject(string objectType);
	}
}
