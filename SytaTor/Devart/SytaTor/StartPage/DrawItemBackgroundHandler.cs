using DevExpress.XtraEditors;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// Paints the background of a content list item; the handler sets Handled when it painted it.
	/// </summary>
	internal delegate void DrawItemBackgroundHandler(object sender, ListBoxDrawItemEventArgs e);
}
