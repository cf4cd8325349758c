using System;

namespace Devart.Shell
{
	/// <summary>
	/// A container the program resolves its services and parts from. A container that does not
	/// know a service asks its parent.
	/// </summary>
	public interface IIocContainer
	{
		/// <summary>
		/// Creates (or, for a singleton, returns) the implementation registered for the service.
		/// Constructor arguments come from args by type, then from the container itself.
		/// </summary>
		object Resolve(Type service, string name, object[] args);

		bool IsRegistered(Type service, string name);

		/// <summary>
		/// The child container created under the given id.
		/// </summary>
		IIocContainer this[Guid id] { get; }
	}
}
