using System;

namespace Devart.Shell
{
	/// <summary>
	/// The place of an option among the options of its category.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class SortOrderAttribute : Attribute
	{
		public SortOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; private set; }
	}
}
