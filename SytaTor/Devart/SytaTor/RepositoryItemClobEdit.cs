namespace Devart.SytaTor
{
	/// <summary>
	/// Settings of the text LOB editor, which the data editor gives to text and other long values.
	/// </summary>
	public class RepositoryItemClobEdit : RepositoryItemLobEdit
	{
	}
}
