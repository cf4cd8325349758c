using System;
using System.Reflection;

namespace Devart.Shell
{
	/// <summary>
	/// The caption of an option: the string of a resource class under a key.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NameAttribute : Attribute
	{
		private readonly Type resourceType;
		private readonly string key;

		public NameAttribute(Type resourceType, string key)
		{
			this.resourceType = resourceType;
			this.key = key;
		}

		/// <summary>
		/// The text: the resource class's static property of that name; the key where the class
		/// has none or no text for it.
		/// </summary>
		public string Text
		{
			get
			{
				PropertyInfo property = resourceType.GetProperty(key, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				string text = null;
				try
				{
					text = property != null ? property.GetValue(null, null) as string : null;
				}
				catch (TargetInvocationException)
				{
				}
				return text ?? key;
			}
		}
	}
}
