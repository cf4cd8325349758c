/*
 * Lists the visibility states a studio tool window can be set to.
 */
namespace Devart.Shell
{
	public enum WindowVisibility
	{
		Hidden,
		Visible,
		VisibleWithoutAutoHide,
		AutoHide
	}
}
