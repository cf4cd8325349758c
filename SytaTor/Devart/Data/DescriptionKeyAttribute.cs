using System;

namespace Devart.Data
{
	/// <summary>
	/// Names the resource key that describes a property or event in a property grid.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class DescriptionKeyAttribute : Attribute
	{
		private readonly string key;

		public DescriptionKeyAttribute(string key)
		{
			this.key = key;
		}

		public string Key
		{
			get { return key; }
		}
	}
}
