/*
 * Fixed ids, one per document kind, held as read-only statics so every part of the program
 * compares against the same Guid values.
 */
using System;

namespace Devart.SytaTor.UI
{
	/// <summary>
	/// Ids of the UI contexts the program's documents set.
	/// </summary>
	public static class UIContexts
	{
		public static readonly Guid SqlID = new Guid("{6F1E6A4B-2B7C-4C1E-9E3D-5A0F1B2C3D01}");
		public static readonly Guid TextEditorID = new Guid("{6F1E6A4B-2B7C-4C1E-9E3D-5A0F1B2C3D02}");
		public static readonly Guid CompareID = new Guid("{6F1E6A4B-2B7C-4C1E-9E3D-5A0F1B2C3D04}");
		public static readonly Guid DataReportID = new Guid("{6F1E6A4B-2B7C-4C1E-9E3D-5A0F1B2C3D05}");
		public static readonly Guid QueryID = new Guid("{6F1E6A4B-2B7C-4C1E-9E3D-5A0F1B2C3D06}");
		public static readonly Guid MasterDetailID = new Guid("{6F1E6A4B-2B7C-4C1E-9E3D-5A0F1B2C3D03}");
	}
}
