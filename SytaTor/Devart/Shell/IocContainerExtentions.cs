using System;

namespace Devart.Shell
{
	/// <summary>
	/// Typed calls over the IoC container and builder.
	/// </summary>
	public static class IocContainerExtentions
	{
		public static T Resolve<T>(this IIocContainer container)
		{
			return (T)container.Resolve(typeof(T), null, null);
		}

		public static T Resolve<T>(this IIocContainer container, params object[] args)
		{
			return (T)container.Resolve(typeof(T), null, args);
		}

		public static bool IsRegistered<T>(this IIocContainer container)
		{
			return container.IsRegistered(typeof(T), null);
		}

		public static bool IsRegistered<T>(this IIocContainer container, string name)
		{
			return container.IsRegistered(typeof(T), name);
		}

		/// <summary>
		/// Registers TImplementation for TService; every resolve creates a new instance.
		/// </summary>
		public static void Register<TImplementation, TService>(this IIocContainerBuilder builder)
		{
			builder.Register(typeof(TImplementation), typeof(TService), null, false);
		}

		public static void Register<TImplementation, TService>(this IIocContainerBuilder builder, string name)
		{
			builder.Register(typeof(TImplementation), typeof(TService), name, false);
		}

		/// <summary>
		/// Registers TImplementation for TService; every resolve returns the one instance.
		/// </summary>
		public static void RegisterSingletone<TImplementation, TService>(this IIocContainerBuilder builder)
		{
			builder.Register(typeof(TImplementation), typeof(TService), null, true);
		}
	}
}
