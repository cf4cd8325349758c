using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// A wizard: pages the user goes through, then the work it was started for. Its named
	/// properties let a caller seed it (e.g. "SourceDataConnectionSupport") or read its result
	/// ("ResultMessage").
	/// </summary>
	public interface IWizard : IPropertyProvider
	{
		string Name { get; }

		string Caption { get; }

		/// <summary>
		/// The wizard's window while it runs (the owner of its messages), else the main window.
		/// </summary>
		IWin32Window Window { get; }

		/// <summary>
		/// Shows the wizard modally until the user finishes or cancels it.
		/// </summary>
		void Execute();
	}
}
