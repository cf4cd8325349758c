using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// An option group as a property grid shows it: one property for each option kept across runs,
	/// by its caption ([Name], else its name in words), its category and its description
	/// ([FullDescription]); an option of an OptionGroup is shown when it has a category. A value
	/// set in the grid is set in the group; one not at its default is shown in bold. Given the context of
	/// a group's controller (the wizards' option pages: the comparison, the synchronization), the
	/// controller also tells which options show (IsVisible), their descriptions, which are enabled, and
	/// accepts each new value (OnValueChanging, which may set others).
	/// </summary>
	public sealed class OptionGroupView : CustomTypeDescriptor
	{
		readonly PropertyDescriptorCollection properties;

		public OptionGroupView(IOptionGroup group)
			: this(group, null, null)
		{
		}

		public OptionGroupView(IOptionGroup group, object context)
			: this(group, OptionGroupControllerAttribute.CreateController(group.GetType()), context)
		{
		}

		OptionGroupView(IOptionGroup group, OptionGroupController controller, object context)
		{
			Group = group;
			properties = new PropertyDescriptorCollection(OptionService.OptionNames(group)
				.Select(name => new OptionDescriptor(group, name, controller, context))
				.Where(option => option.Shown).ToArray<PropertyDescriptor>());
		}

		public IOptionGroup Group { get; private set; }

		public override PropertyDescriptorCollection GetProperties()
		{
			return properties;
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return properties;
		}

		public override object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		sealed class OptionDescriptor : PropertyDescriptor
		{
			readonly IOptionGroup group;
			readonly Type type;
			readonly PropertyInfo property;
			readonly OptionGroupController controller;
			readonly object context;

			public OptionDescriptor(IOptionGroup group, string name, OptionGroupController controller, object context)
				: base(name, controller == null ? null : new Attribute[] { new RefreshPropertiesAttribute(RefreshProperties.All) })
			{
				this.group = group;
				this.controller = controller;
				this.context = context;
				type = OptionService.OptionType(group, name);
				property = group is OptionGroup ? group.GetType().GetProperty(name) : null;
			}

			T Find<T>() where T : Attribute
			{
				return property == null ? null : (T)Attribute.GetCustomAttributes(property, typeof(T)).FirstOrDefault(a => a.GetType() == typeof(T));
			}

			public bool Shown
			{
				get { return (property == null || Find<CategoryAttribute>() != null) && (controller == null || controller.IsVisible(context, group, Name)); }
			}

			public override string DisplayName
			{
				get
				{
					NameAttribute caption = Find<NameAttribute>();
					return caption != null ? caption.Text : Regex.Replace(Name, "(?<=[a-z])(?=[A-Z])", " ");
				}
			}

			public override string Description
			{
				get
				{
					// Where the resources lack the text, the attribute gives its resource name, which is not shown.
					FullDescriptionAttribute description = Find<FullDescriptionAttribute>();
					string text = controller != null ? controller.GetDescription(context, group, Name) : description != null ? description.Text : null;
					return text != null && text.Contains(" ") ? text : string.Empty;
				}
			}

			public override string Category
			{
				get
				{
					CategoryAttribute category = Find<CategoryAttribute>();
					return category != null ? category.Category : base.Category;
				}
			}

			public override Type ComponentType
			{
				get { return typeof(OptionGroupView); }
			}

			public override Type PropertyType
			{
				get { return type; }
			}

			public override bool IsReadOnly
			{
				get { return controller != null && !controller.IsEnabled(context, group, Name); }
			}

			public override object GetValue(object component)
			{
				return group.GetValue(Name);
			}

			public override void SetValue(object component, object value)
			{
				if (controller != null && !controller.OnValueChanging(context, group, Name, value, new List<string>()))
					return;
				group.SetValue(Name, value);
				OnValueChanged(component, EventArgs.Empty);
			}

			public override bool CanResetValue(object component)
			{
				return ShouldSerializeValue(component);
			}

			public override void ResetValue(object component)
			{
				SetValue(component, group.GetDefaultValue(Name));
			}

			public override bool ShouldSerializeValue(object component)
			{
				return !Equals(group.GetValue(Name), group.GetDefaultValue(Name));
			}
		}
	}
}
