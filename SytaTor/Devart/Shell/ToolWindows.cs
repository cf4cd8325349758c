using System;

namespace Devart.Shell
{
	/// <summary>
	/// Ids of the tool windows the modules supply.
	/// </summary>
	public static class ToolWindows
	{
		public static readonly Guid Explorer = new Guid("{B0D3D6C9-8E43-4C63-9B2F-0B1B3B5A1C10}");
		public static readonly Guid DataSource = new Guid("{B0D3D6C9-8E43-4C63-9B2F-0B1B3B5A1C11}");
	}
}
