namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// Tells of an item of a content list by its index; a click handler returns true when it
	/// handled the click.
	/// </summary>
	internal delegate bool ItemNotificationHandler(int index);
}
