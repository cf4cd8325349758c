namespace Devart.Shell
{
	/// <summary>
	/// A page of the options dialog.
	/// </summary>
	public interface IOptionPage
	{
		string HelpKeyword { get; }

		void LoadToControls();

		void ApplyChanges();

		void DiscardChanges();
	}
}
