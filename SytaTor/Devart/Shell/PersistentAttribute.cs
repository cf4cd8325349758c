using System;

namespace Devart.Shell
{
	/// <summary>
	/// Marks a property whose value is kept across runs.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class PersistentAttribute : Attribute
	{
	}
}
