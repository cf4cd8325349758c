using System;

namespace Devart.SytaTor.PivotGrid
{
	/// <summary>
	/// The pivot grid document's UI context.
	/// </summary>
	public static class PivotGridUIConsts
	{
		public const string UIContextPivotGrid = "PivotGrid";
		public static readonly Guid UIContextIdPivotGrid = new Guid("{6F1E6A4B-2B7C-4C1E-9E3D-5A0F1B2C3D21}");
	}
}
