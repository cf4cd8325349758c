using System;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// What the comparison wizard must do again before it compares: describe the sides again
	/// (a side or a mapping option changed), or read the data again.
	/// </summary>
	[Flags]
	public enum CompareOperationType
	{
		None = 0,
		ReloadData = 1,
		ReloadDataDefinitions = 2
	}
}
