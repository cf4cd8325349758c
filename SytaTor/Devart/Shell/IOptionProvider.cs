namespace Devart.Shell
{
	/// <summary>
	/// Supplies option groups and option pages by id.
	/// </summary>
	public interface IOptionProvider
	{
		IOptionGroup CreateOptionGroup(string id);

		IOptionPage CreateOptionPage(string id);
	}
}
