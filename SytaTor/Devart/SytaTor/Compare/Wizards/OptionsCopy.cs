using System;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// Copies of option groups, for the wizard pages that edit options.
	/// </summary>
	public static class OptionsCopy
	{
		/// <summary>
		/// A new group of the same type with the same values.
		/// </summary>
		public static IOptionGroup Copy(IOptionGroup options)
		{
			IOptionGroup copy = (IOptionGroup)Activator.CreateInstance(options.GetType());
			foreach (OptionGroup.OptionInfo option in OptionGroup.OptionGroupInfo.FromType(options.GetType()).Options)
				copy.SetValue(option.MemberInfo.Name, options.GetValue(option.MemberInfo.Name));
			return copy;
		}
	}
}
