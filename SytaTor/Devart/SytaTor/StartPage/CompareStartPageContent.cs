using Devart.Shell;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// The WPF start page content of comparison projects, bound to CompareStartPageViewModel.
	/// </summary>
	internal class CompareStartPageContent : StartPageView
	{
	}
}
