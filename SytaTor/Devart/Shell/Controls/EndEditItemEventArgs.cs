using System;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// The end of an in-place edit of a list item: the text entered, or Canceled.
	/// </summary>
	public class EndEditItemEventArgs : EventArgs
	{
		public EndEditItemEventArgs(string newText, bool canceled)
		{
			NewText = newText;
			Canceled = canceled;
		}

		public string NewText { get; private set; }

		public bool Canceled { get; private set; }
	}
}
