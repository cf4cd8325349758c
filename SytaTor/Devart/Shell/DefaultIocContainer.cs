using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Devart.Shell
{
	/// <summary>
	/// The program's IoC container: registrations by service type and name, child containers by
	/// id, constructor injection of the container itself, of given arguments and of registered
	/// services.
	/// </summary>
	public sealed class DefaultIocContainer : IIocContainer, IIocContainerBuilder
	{
		sealed class Registration
		{
			public Type Implementation;
			public bool Singleton;
			public object Instance;
		}

		readonly DefaultIocContainer parent;
		readonly Dictionary<string, Registration> registrations = new Dictionary<string, Registration>();
		readonly Dictionary<Guid, DefaultIocContainer> children = new Dictionary<Guid, DefaultIocContainer>();

		public DefaultIocContainer() : this(null)
		{
		}

		DefaultIocContainer(DefaultIocContainer parent)
		{
			this.parent = parent;
		}

		static string Key(Type service, string name)
		{
			return service.FullName + "|" + name;
		}

		public void Register(Type implementation, Type service, string name, bool singleton)
		{
			registrations[Key(service, name)] = new Registration { Implementation = implementation, Singleton = singleton };
		}

		/// <summary>
		/// A registered instance, resolved as a singleton.
		/// </summary>
		public void RegisterInstance(Type service, object instance)
		{
			registrations[Key(service, null)] = new Registration { Implementation = instance.GetType(), Singleton = true, Instance = instance };
		}

		public IIocContainerBuilder CreateContainer(Guid id)
		{
			return GetChild(id);
		}

		public IIocContainer this[Guid id]
		{
			get { return GetChild(id); }
		}

		/// <summary>
		/// The child containers made so far, by their ids.
		/// </summary>
		internal IEnumerable<KeyValuePair<Guid, IIocContainer>> Children
		{
			get { return children.Select(c => new KeyValuePair<Guid, IIocContainer>(c.Key, c.Value)).ToArray(); }
		}

		DefaultIocContainer GetChild(Guid id)
		{
			DefaultIocContainer child;
			if (!children.TryGetValue(id, out child))
				children[id] = child = new DefaultIocContainer(this);
			return child;
		}

		Registration Find(Type service, string name, out DefaultIocContainer owner)
		{
			for (owner = this; owner != null; owner = owner.parent)
			{
				Registration registration;
				if (owner.registrations.TryGetValue(Key(service, name), out registration))
					return registration;
			}
			return null;
		}

		public bool IsRegistered(Type service, string name)
		{
			DefaultIocContainer owner;
			return Find(service, name, out owner) != null;
		}

		public object Resolve(Type service, string name, object[] args)
		{
			DefaultIocContainer owner;
			Registration registration = Find(service, name, out owner);
			if (registration == null)
				throw new InvalidOperationException(string.Format("The service {0} is not registered.", service.FullName));

			if (!registration.Singleton)
				return Create(registration.Implementation, args);

			// A singleton lives in the container that holds its registration and gets that
			// container as its own.
			lock (registration)
			{
				if (registration.Instance == null)
					registration.Instance = owner.Create(registration.Implementation, args);
				return registration.Instance;
			}
		}

		/// <summary>
		/// Uses the public constructor with the most parameters that can all be filled.
		/// </summary>
		object Create(Type type, object[] args)
		{
			args = args ?? new object[0];
			foreach (ConstructorInfo constructor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
			{
				ParameterInfo[] parameters = constructor.GetParameters();
				object[] values = new object[parameters.Length];
				bool filled = true;
				for (int i = 0; i < parameters.Length && filled; i++)
					filled = TryGetArgument(parameters[i].ParameterType, args, out values[i]);
				if (filled)
					return constructor.Invoke(values);
			}
			throw new InvalidOperationException(string.Format("No constructor of {0} can be filled.", type.FullName));
		}

		bool TryGetArgument(Type type, object[] args, out object value)
		{
			value = args.FirstOrDefault(a => a != null && type.IsInstanceOfType(a));
			if (value != null)
				return true;
			if (type.IsAssignableFrom(typeof(DefaultIocContainer)))
			{
				value = this;
				return true;
			}
			if (IsRegistered(type, null))
			{
				value = Resolve(type, null, null);
				return true;
			}
			return false;
		}
	}
}
