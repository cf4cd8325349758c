using System;

namespace Devart.Shell
{
	/// <summary>
	/// Fills a container with registrations.
	/// </summary>
	public interface IIocContainerBuilder
	{
		void Register(Type implementation, Type service, string name, bool singleton);

		/// <summary>
		/// Creates (or returns) the child container with the given id and its builder.
		/// </summary>
		IIocContainerBuilder CreateContainer(Guid id);
	}
}
