/*
 * Adds a settable visibility state to the tool window contract.
 */
namespace Devart.Shell
{
	public interface IStudioToolWindow : IToolWindow
	{
		WindowVisibility Visibility { get; set; }
	}
}
