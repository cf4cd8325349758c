/*
 * Caches database objects for one connection: GetObject returns the object already made for a type
 * and full name or creates it, a cache state can be recorded per object, and Dispose empties both
 * maps.
 */
using System;
using System.Collections.Generic;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// The object cache of a connection: objects by type and full name, with how each came in.
	/// </summary>
	public class DbObjectManager : IDbObjectManager
	{
		private readonly Dictionary<string, IDbObject> objects = new Dictionary<string, IDbObject>(StringComparer.Ordinal);
		private readonly Dictionary<IDbObject, CacheItemState> states = new Dictionary<IDbObject, CacheItemState>();

		public DbObjectManager(IDataConnectionSupport connectionSupport, object uniqueId)
		{
			ConnectionSupport = connectionSupport;
			UniqueId = uniqueId;
		}

		public IDataConnectionSupport ConnectionSupport { get; private set; }

		public object UniqueId { get; private set; }

		public IDbObject GetObject(string fullName, Type type, object[] args)
		{
			// For example, type "A.B" and name "s.t" give the key "A.B|s.t", so equal names of
			// different types stay apart.
			string key = type.FullName + "|" + fullName;
			// One lock on the objects map guards both dictionaries, here and in the methods below.
			lock (objects)
			{
				IDbObject item;
				if (!objects.TryGetValue(key, out item))
				{
					// Made only on the first request for a key; later calls return it, and their
					// args go unused.
					item = (IDbObject)Activator.CreateInstance(type, args);
					objects.Add(key, item);
				}
				return item;
			}
		}

		public void SetObjectCacheState(IDbObject item, CacheItemState state)
		{
			lock (objects)
				states[item] = state;
		}

		public void Dispose()
		{
			lock (objects)
			{
				objects.Clear();
				states.Clear();
			}
		}
	}
}
