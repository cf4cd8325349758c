using System;

using Devart.SytaTor;

namespace Devart.Shell
{
	/// <summary>
	/// Various packages constants.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// Data editors for Pg SQL providers packages GUID.
		/// </summary>
		#region Data Editors GUID

		public static readonly Guid ModuleIdDataEditorPgSql = new Guid("{EECD22A7-2577-4E63-A193-D4ACD15C258B}");
		#endregion
	}
}
