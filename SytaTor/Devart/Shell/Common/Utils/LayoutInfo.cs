using System;

namespace Devart.Shell.Common.Utils
{
	/// <summary>
	/// The directions in which a sizeable dialog grows with its user: Left and Right widen it, Down
	/// makes it taller.
	/// </summary>
	[Flags]
	public enum LayoutInfo
	{
		None = 0,
		Left = 1,
		Right = 2,
		Down = 4,
		Both = Left | Right | Down,
		/// <summary>
		/// Only wider, up to the width of the screen.
		/// </summary>
		DialogMaximumWidth = Left | Right
	}
}
