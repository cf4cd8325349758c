using System;
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.LanguageService;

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

		/// <summary>
		/// The language service of the provider whose container this is: the service with the id
		/// its object factory names, made by the loaded language-service module for that provider
		/// (never by the provider module, whose GetService asks here); null if none is loaded.
		/// </summary>
		public static ILanguageService ResolveLanguage(this IIocContainer container)
		{
			Guid id = container.Resolve<IDatabaseProviderObjectFactory>().LanguageServiceId;
			return ServiceManager.Modules.LoadedModules.OfType<LanguageServiceModule>()
				.Where(m => ServiceManager.GetContainer(m.Provider) == container)
				.Select(m => m.GetService(id) as ILanguageService).FirstOrDefault(s => s != null);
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
