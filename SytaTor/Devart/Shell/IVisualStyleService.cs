using System;
using System.Drawing;

namespace Devart.Shell
{
	/// <summary>
	/// The program's visual style; the program has none of its own, so controls keep the system's
	/// look and nothing registers this service.
	/// </summary>
	[System.Runtime.InteropServices.Guid("C2ED264F-2352-48C5-9ABF-DA735090CE73")]
	public interface IVisualStyleService
	{
		Color GetColor(SkinColors color);

		bool IsDark { get; }

		/// <summary>
		/// The name of the style in use.
		/// </summary>
		string Style { get; }

		event EventHandler StyleChanged;
	}
}
