/*
 * Treats a subclass's public read-write properties marked with a default value as its options,
 * found again by reflection on each call. Values are read, written, reset and compared through
 * those properties by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Devart.Shell
{
	/// <summary>
	/// An option group whose options are its public properties that have a default value
	/// ([DefaultValue]); an option is read and written by its property's name.
	/// </summary>
	public abstract class OptionGroup : IOptionGroup
	{
		/// <summary>
		/// An option of a group type.
		/// </summary>
		public class OptionInfo : Common.OptionGroup.OptionInfo
		{
			public OptionInfo(PropertyInfo memberInfo)
				: base(memberInfo)
			{
			}

			public object DefaultValue
			{
				// Options are only built for properties that carry the attribute, so this lookup
				// always finds one.
				get { return ((DefaultValueAttribute)Attribute.GetCustomAttribute(MemberInfo, typeof(DefaultValueAttribute))).Value; }
			}
		}

		/// <summary>
		/// The options of a group type, in their sort order.
		/// </summary>
		public sealed class OptionGroupInfo
		{
			private OptionGroupInfo(Type type)
			{
				// Properties without a sort order get int.MaxValue and go last, and OrderBy keeps
				// reflection order among equal keys. For example, orders 2, none and 1 give 1,
				// then 2, then the unordered one.
				Options = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
					.Where(p => p.CanRead && p.CanWrite && Attribute.IsDefined(p, typeof(DefaultValueAttribute)))
					.OrderBy(p => { SortOrderAttribute order = (SortOrderAttribute)Attribute.GetCustomAttribute(p, typeof(SortOrderAttribute)); return order != null ? order.Order : int.MaxValue; })
					.Select(p => new OptionInfo(p)).ToList();
			}

			public IList<OptionInfo> Options { get; private set; }

			public static OptionGroupInfo FromType(Type type)
			{
				return new OptionGroupInfo(type);
			}
		}

		protected OptionGroup()
		{
			// Runs before the subclass constructor body, after the subclass field initializers, so
			// that body may overwrite these defaults.
			SetDefaults();
		}

		OptionInfo Find(string name)
		{
			return OptionGroupInfo.FromType(GetType()).Options.FirstOrDefault(o => o.MemberInfo.Name == name);
		}

		public virtual bool IsOptionSupported(string name)
		{
			return Find(name) != null;
		}

		public virtual object GetValue(string name)
		{
			OptionInfo option = Find(name);
			// GetValue and SetValue throw ArgumentException for an unknown name, while
			// GetDefaultValue returns null for one.
			if (option == null)
				throw new ArgumentException(string.Format("Invalid option name: {0}.", name));
			return option.MemberInfo.GetValue(this, null);
		}

		public virtual void SetValue(string name, object value)
		{
			OptionInfo option = Find(name);
			if (option == null)
				throw new ArgumentException(string.Format("Invalid option name: {0}.", name));
			option.MemberInfo.SetValue(this, value, null);
		}

		public virtual object GetDefaultValue(string name)
		{
			OptionInfo option = Find(name);
			return option != null ? option.DefaultValue : null;
		}

		public virtual void SetDefaults()
		{
			foreach (OptionInfo option in OptionGroupInfo.FromType(GetType()).Options)
				option.MemberInfo.SetValue(this, option.DefaultValue, null);
		}

		public override bool Equals(object obj)
		{
			OptionGroup other = obj as OptionGroup;
			// Equal only for the exact same type with each option equal by object.Equals;
			// properties that are not options are ignored.
			return other != null && other.GetType() == GetType()
				&& OptionGroupInfo.FromType(GetType()).Options.All(o => Equals(o.MemberInfo.GetValue(this, null), o.MemberInfo.GetValue(other, null)));
		}

		public override int GetHashCode()
		{
			// Hashing by type alone stays consistent with Equals, which never matches across
			// types.
			return GetType().GetHashCode();
		}
	}
}
