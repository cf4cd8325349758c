using System;
using Devart.SytaTor.UI;

namespace Devart.SytaTor
{
	/// <summary>
	/// The UI context of comparison documents: the Compare bars show while it is active.
	/// </summary>
	public static class ComparisonUIContext
	{
		public static readonly Guid IsComparisonContext = UIContexts.CompareID;
	}
}
