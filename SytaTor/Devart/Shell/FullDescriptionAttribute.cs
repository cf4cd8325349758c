using System;

namespace Devart.Shell
{
	/// <summary>
	/// The long description of an option: the string of a resource class under a key.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class FullDescriptionAttribute : NameAttribute
	{
		public FullDescriptionAttribute(Type resourceType, string key)
			: base(resourceType, key)
		{
		}
	}
}
