namespace Devart.Shell.Controls
{
	/// <summary>
	/// The control a tool window hosts.
	/// </summary>
	public interface IToolWindowControl
	{
		string Text { get; set; }
	}
}
