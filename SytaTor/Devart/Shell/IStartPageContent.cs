namespace Devart.Shell
{
	/// <summary>
	/// The content a WPF start page hosts: its view, told when the skin changes.
	/// </summary>
	public interface IStartPageContent
	{
		StartPageView View { get; }

		void SkinChanged();
	}
}
