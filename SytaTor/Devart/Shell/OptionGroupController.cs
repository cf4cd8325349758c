using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Devart.Shell
{
	/// <summary>
	/// Tells an option group's editor how to show each option: its description, whether it is
	/// shown and enabled, what else to refresh when it changes, and its default. The plain
	/// controller shows and enables every option and takes descriptions and defaults from the
	/// option's attributes.
	/// </summary>
	public class OptionGroupController
	{
		public virtual string GetDescription(object context, IOptionGroup group, string name)
		{
			PropertyInfo property = group.GetType().GetProperty(name);
			FullDescriptionAttribute description = property == null ? null : (FullDescriptionAttribute)System.Attribute.GetCustomAttribute(property, typeof(FullDescriptionAttribute));
			return description != null ? description.Text : string.Empty;
		}

		public virtual bool IsVisible(object context, IOptionGroup group, string name)
		{
			return group.IsOptionSupported(name);
		}

		public virtual bool IsEnabled(object context, IOptionGroup group, string name)
		{
			return true;
		}

		public virtual bool HasSpecialEditor(object context, IOptionGroup group, string name)
		{
			return false;
		}

		/// <summary>
		/// Called before an option takes a new value; false keeps the old one. Options whose
		/// values this changes are added to optionsToRefresh.
		/// </summary>
		public virtual bool OnValueChanging(object context, IOptionGroup group, string name, object newValue, IList<string> optionsToRefresh)
		{
			return true;
		}

		public virtual object GetDefaultValue(object context, IOptionGroup group, string name)
		{
			return group.GetDefaultValue(name);
		}
	}
}
