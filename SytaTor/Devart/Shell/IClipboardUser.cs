namespace Devart.Shell
{
	/// <summary>
	/// A control whose selection can be copied to the clipboard.
	/// </summary>
	public interface IClipboardUser
	{
		void Copy();
	}
}
