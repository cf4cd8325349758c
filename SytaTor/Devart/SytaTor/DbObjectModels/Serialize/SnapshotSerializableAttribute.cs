using System;

namespace Devart.SytaTor.DbObjectModels.Serialize
{
	/// <summary>
	/// Marks a property of an object model that a snapshot of the model keeps.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class SnapshotSerializableAttribute : Attribute
	{
	}
}
