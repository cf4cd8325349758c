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

		/// <summary>
		/// The object the Properties window shows for the window.
		/// </summary>
		object SelectedObject { get; set; }
	}
}
