/*
 * Process-wide registry that creates each event type on its first request and returns that same
 * instance on every later request. The lock makes concurrent first requests for a type receive one
 * shared instance.
 */
using System;
using System.Collections.Generic;

namespace EventServices
{
	/// <summary>
	/// The program's events by type, one instance of each.
	/// </summary>
	internal sealed class EventAggregator
	{
		static readonly EventAggregator instance = new EventAggregator();
		readonly Dictionary<Type, object> events = new Dictionary<Type, object>();

		public static EventAggregator GetInstance()
		{
			return instance;
		}

		public TEvent GetEvent<TEvent>() where TEvent : class, new()
		{
			lock (events)
			{
				object value;
				if (!events.TryGetValue(typeof(TEvent), out value))
					events.Add(typeof(TEvent), value = new TEvent());
				return (TEvent)value;
			}
		}
	}
}
