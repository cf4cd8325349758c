using System;

namespace Devart.SytaTor.UI
{
	/// <summary>
	/// Ids of the data report designer's tool windows.
	/// </summary>
	public static class DataReportToolWindows
	{
		public static readonly Guid ScripErrorsToolWindowId = new Guid("{6F1E6A4B-2B7C-4C1E-9E3D-5A0F1B2C3D11}");
		public static readonly Guid GroupAndSortWindowId = new Guid("{6F1E6A4B-2B7C-4C1E-9E3D-5A0F1B2C3D12}");
		public static readonly Guid ToolboxWindowId = new Guid("{6F1E6A4B-2B7C-4C1E-9E3D-5A0F1B2C3D13}");
	}
}
