using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Devart.Shell
{
	/// <summary>
	/// Names a string of a resource class (one with a static ResourceManager property, such as SR).
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class StringResourceAttribute : Attribute
	{
		readonly Type resourceType;
		readonly string name;

		public StringResourceAttribute(Type resourceType, string name)
		{
			this.resourceType = resourceType;
			this.name = name;
		}

		/// <summary>
		/// The string in the UI culture; an ArgumentException when the class has no such string.
		/// </summary>
		public string GetValue()
		{
			PropertyInfo property = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			ResourceManager manager = (ResourceManager)property.GetValue(null, null);
			string value = manager.GetString(name, CultureInfo.CurrentUICulture);
			if (value == null)
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The resource \"{0}\" has no string \"{1}\".", manager.BaseName, name));
			return value;
		}
	}
}
