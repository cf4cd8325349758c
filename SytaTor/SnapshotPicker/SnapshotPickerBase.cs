namespace SnapshotPicker
{
	/// <summary>
	/// Base of the readers that make a start page tile of a saved comparison settings file.
	/// </summary>
	internal abstract class SnapshotPickerBase
	{
	}
}
