using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// An option group as the wizards' option pages show it in a property grid: each option that
	/// has a caption (its Name attribute) and that the group's controller shows (IsVisible), in the
	/// group's sort order, with the controller's description (GetDescription), read-only where the
	/// controller does not enable it; a new value goes through the controller's OnValueChanging.
	/// </summary>
	internal sealed class OptionGroupView : CustomTypeDescriptor
	{
		readonly IOptionGroup group;
		readonly object context;
		readonly OptionGroupController controller;

		public OptionGroupView(IOptionGroup group, object context)
		{
			this.group = group;
			this.context = context;
			controller = OptionGroupControllerAttribute.CreateController(group.GetType());
		}

		public IOptionGroup Group
		{
			get { return group; }
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return new PropertyDescriptorCollection(OptionGroup.OptionGroupInfo.FromType(group.GetType()).Options
				.Select(o => (PropertyInfo)o.MemberInfo)
				.Where(p => Caption(p) != null && controller.IsVisible(context, group, p.Name))
				.Select(p => (PropertyDescriptor)new Option(this, p)).ToArray());
		}

		public override object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		static NameAttribute Caption(PropertyInfo property)
		{
			// FullDescription derives from Name: the caption is the attribute of exactly that type.
			return Attribute.GetCustomAttributes(property, typeof(NameAttribute)).OfType<NameAttribute>().FirstOrDefault(a => a.GetType() == typeof(NameAttribute));
		}

		sealed class Option : PropertyDescriptor
		{
			readonly OptionGroupView view;
			readonly PropertyInfo property;

			public Option(OptionGroupView view, PropertyInfo property)
				: base(property.Name, new Attribute[] { new RefreshPropertiesAttribute(RefreshProperties.All) })
			{
				this.view = view;
				this.property = property;
			}

			public override string DisplayName
			{
				get { return Caption(property).Text; }
			}

			public override string Description
			{
				get { return view.controller.GetDescription(view.context, view.group, Name); }
			}

			public override bool IsReadOnly
			{
				get { return !view.controller.IsEnabled(view.context, view.group, Name); }
			}

			public override Type ComponentType
			{
				get { return typeof(OptionGroupView); }
			}

			public override Type PropertyType
			{
				get { return property.PropertyType; }
			}

			public override object GetValue(object component)
			{
				return view.group.GetValue(Name);
			}

			public override void SetValue(object component, object value)
			{
				if (view.controller.OnValueChanging(view.context, view.group, Name, value, new List<string>()))
					view.group.SetValue(Name, value);
			}

			public override bool CanResetValue(object component)
			{
				return false;
			}

			public override void ResetValue(object component)
			{
			}

			public override bool ShouldSerializeValue(object component)
			{
				return false;
			}
		}
	}
}
