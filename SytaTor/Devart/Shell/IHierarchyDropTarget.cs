using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// A hierarchy that takes nodes dragged onto it; the methods return 0 when done.
	/// </summary>
	public interface IHierarchyDropTarget
	{
		int DragEnter(IDataObject dataObject, int keyState, INode node, out DragDropEffects effect);

		int DragLeave();

		int DragOver(IDataObject dataObject, int keyState, INode node, out DragDropEffects effect);

		int Drop(IDataObject dataObject, int keyState, INode parentNode, INode node, out DragDropEffects effect);
	}
}
