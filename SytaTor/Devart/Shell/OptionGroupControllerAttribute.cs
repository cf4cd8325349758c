using System;

namespace Devart.Shell
{
	/// <summary>
	/// The controller that tells an option group's editor which options it shows and enables.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class OptionGroupControllerAttribute : Attribute
	{
		public OptionGroupControllerAttribute(Type controllerType)
		{
			ControllerType = controllerType;
		}

		public Type ControllerType { get; private set; }

		/// <summary>
		/// A new controller of the group's type; the plain controller for a group without one.
		/// </summary>
		public static OptionGroupController CreateController(Type groupType)
		{
			OptionGroupControllerAttribute attribute = (OptionGroupControllerAttribute)GetCustomAttribute(groupType, typeof(OptionGroupControllerAttribute));
			return attribute != null ? (OptionGroupController)Activator.CreateInstance(attribute.ControllerType) : new OptionGroupController();
		}
	}
}
