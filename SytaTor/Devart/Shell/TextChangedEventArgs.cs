/*
 * Declares the text-changed handler signature; its arguments carry no data beyond the editor.
 */
using System;

namespace Devart.Shell
{
	public delegate void TextChangedEventHandler(ITextEditor editor, TextChangedEventArgs e);

	public class TextChangedEventArgs : EventArgs
	{
	}
}
