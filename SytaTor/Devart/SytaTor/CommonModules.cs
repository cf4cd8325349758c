using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// Ids of the modules shared by the products.
	/// </summary>
	public class CommonModules
	{
		/// <summary>
		/// The projects module; this product registers none.
		/// </summary>
		public static readonly Guid ProjectsGuid = new Guid("{0A6E0B9C-3F43-4C2A-8E51-7D1C9A1B2E01}");

		/// <summary>
		/// The Database Explorer module; this product registers none.
		/// </summary>
		public static readonly Guid ObjectExplorerGuid = new Guid("{0A6E0B9C-3F43-4C2A-8E51-7D1C9A1B2E02}");
	}
}
