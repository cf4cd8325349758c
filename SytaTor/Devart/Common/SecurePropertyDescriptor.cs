/*
 * Exposes a named property of componentType to designers by reflection, with read-only state fixed
 * at construction. Reset and serialization follow the descriptor's DefaultValueAttribute, unless
 * SetSerializePropWithDefaultValues forces serialization.
 */
using System;
using System.ComponentModel;

namespace Devart.Common
{
	/// <summary>
	/// A connection-string builder property (user, password, integrated security) as a property
	/// grid shows it: read-only as asked, and optionally serialized even at its default value.
	/// </summary>
	public sealed class SecurePropertyDescriptor : PropertyDescriptor
	{
		private readonly Type componentType;
		private readonly Type propertyType;
		private readonly bool readOnly;
		private bool serializeWithDefaultValues;

		public SecurePropertyDescriptor(string name, Type componentType, Type propertyType, bool readOnly, Attribute[] attributes)
			: base(name, attributes)
		{
			this.componentType = componentType;
			this.propertyType = propertyType;
			this.readOnly = readOnly;
		}

		public void SetSerializePropWithDefaultValues(bool value)
		{
			serializeWithDefaultValues = value;
		}

		public override Type ComponentType { get { return componentType; } }

		public override Type PropertyType { get { return propertyType; } }

		public override bool IsReadOnly { get { return readOnly; } }

		public override object GetValue(object component)
		{
			// componentType must have a public property with this descriptor's Name; otherwise
			// GetProperty returns null and the call fails.
			return componentType.GetProperty(Name).GetValue(component, null);
		}

		public override void SetValue(object component, object value)
		{
			componentType.GetProperty(Name).SetValue(component, value, null);
			OnValueChanged(component, EventArgs.Empty);
		}

		public override bool CanResetValue(object component)
		{
			// With [DefaultValue(false)] and a current value of true this is true; equal values,
			// or no attribute, give false.
			DefaultValueAttribute defaultValue = (DefaultValueAttribute)Attributes[typeof(DefaultValueAttribute)];
			return defaultValue != null && !Equals(defaultValue.Value, GetValue(component));
		}

		public override void ResetValue(object component)
		{
			DefaultValueAttribute defaultValue = (DefaultValueAttribute)Attributes[typeof(DefaultValueAttribute)];
			if (defaultValue != null)
				SetValue(component, defaultValue.Value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			// With the flag set, the value is written even when it equals its default.
			return serializeWithDefaultValues || CanResetValue(component);
		}
	}
}
