namespace Devart.SytaTor
{
	/// <summary>
	/// Makes the editor settings (a DevExpress RepositoryItem) of a kind of editor.
	/// </summary>
	public interface IRepositoryItemFactory
	{
		/// <summary>
		/// The settings of the editor; null where the kind has none, which leaves the grid's own.
		/// </summary>
		object CreateRepositoryEditor(RepositoryEditorType editorType, System.Type columnType);
	}
}
