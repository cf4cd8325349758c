using System.Windows.Controls;

namespace Devart.Shell
{
	/// <summary>
	/// The WPF view of a start page's content, bound to its view-model (DataContext).
	/// </summary>
	public class StartPageView : UserControl
	{
	}
}
