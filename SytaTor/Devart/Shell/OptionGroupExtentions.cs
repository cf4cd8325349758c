namespace Devart.Shell
{
	public static class OptionGroupExtentions
	{
		/// <summary>
		/// The option's value as the type it holds.
		/// </summary>
		public static T GetValue<T>(this IOptionGroup group, string name)
		{
			return (T)group.GetValue(name);
		}
	}
}
