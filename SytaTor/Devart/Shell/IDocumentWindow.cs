namespace Devart.Shell
{
	public interface IDocumentWindow : IWindow
	{
		object Document { get; }
	}
}
