using System.Reflection;

namespace Devart.Shell.Common.OptionGroup
{
	/// <summary>
	/// An option of an option group: the property that holds it.
	/// </summary>
	public class OptionInfo
	{
		public OptionInfo(PropertyInfo memberInfo)
		{
			MemberInfo = memberInfo;
		}

		public PropertyInfo MemberInfo { get; private set; }
	}
}
