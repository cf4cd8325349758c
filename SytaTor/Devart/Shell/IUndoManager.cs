namespace Devart.Shell
{
	/// <summary>
	/// The undo of a document's editor (Document.UndoManager): takes back its last edits and
	/// makes them again.
	/// </summary>
	public interface IUndoManager
	{
		bool CanUndo { get; }

		bool CanRedo { get; }

		void Undo();

		void Redo();
	}
}
