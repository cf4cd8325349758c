namespace Devart.Shell
{
	/// <summary>
	/// A window of the shell: a tool window or a document window.
	/// </summary>
	public interface IWindow
	{
		string Caption { get; }

		bool Visible { get; }

		void Activate();
	}
}
