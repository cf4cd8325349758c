namespace Devart.Shell
{
	public interface IDocumentWindow : IWindow
	{
		IDocument Document { get; }

		/// <summary>
		/// The view shown.
		/// </summary>
		IDocumentView ActiveView { get; set; }

		/// <summary>
		/// The document's name or modified state changed: the caption follows.
		/// </summary>
		void OnDocumentStateChanged();
	}
}
