using System;

namespace Devart.Shell
{
	/// <summary>
	/// Ids of the shell's own tool windows.
	/// </summary>
	public static class ShellToolWindows
	{
		public static readonly Guid StartPage = new Guid("{B0D3D6C9-8E43-4C63-9B2F-0B1B3B5A1C01}");
		public static readonly Guid Outline = new Guid("{B0D3D6C9-8E43-4C63-9B2F-0B1B3B5A1C02}");
	}
}
