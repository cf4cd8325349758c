namespace Devart.Shell
{
	/// <summary>
	/// A set of registrations that a part adds to a container.
	/// </summary>
	public interface IIocModuleRegistration
	{
		void Register(IIocContainerBuilder builder);
	}
}
