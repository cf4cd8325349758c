namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// Asks for the status bar text of the item at index; null clears the status bar.
	/// </summary>
	internal delegate void StatusTextRequestedHandler(int index, ref string text);
}
