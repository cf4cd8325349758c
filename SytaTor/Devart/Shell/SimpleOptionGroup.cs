using System;
using System.Collections.Generic;

namespace Devart.Shell
{
	/// <summary>
	/// An option group with values kept by name, each with its default.
	/// </summary>
	public class SimpleOptionGroup : IOptionGroup
	{
		readonly Dictionary<string, object> defaults = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		protected void AddOption(string name, object defaultValue)
		{
			defaults[name] = defaultValue;
			values[name] = defaultValue;
		}

		protected void RemoveOption(string name)
		{
			defaults.Remove(name);
			values.Remove(name);
		}

		/// <summary>
		/// Changes an option's default; a value still at the old default follows.
		/// </summary>
		protected void ChangeDefaultValue(string name, object defaultValue)
		{
			object value;
			if (!values.TryGetValue(name, out value) || Equals(value, defaults[name]))
				values[name] = defaultValue;
			defaults[name] = defaultValue;
		}

		public bool IsOptionSupported(string name)
		{
			return defaults.ContainsKey(name);
		}

		public object GetValue(string name)
		{
			object value;
			return values.TryGetValue(name, out value) ? value : null;
		}

		public void SetValue(string name, object value)
		{
			if (!IsOptionSupported(name))
				throw new ArgumentException("Unknown option: " + name);
			values[name] = value;
		}

		public object GetDefaultValue(string name)
		{
			object value;
			return defaults.TryGetValue(name, out value) ? value : null;
		}

		public virtual void SetDefaults()
		{
			foreach (KeyValuePair<string, object> pair in defaults)
				values[pair.Key] = pair.Value;
		}

		/// <summary>
		/// The names of the group's options.
		/// </summary>
		internal IEnumerable<string> OptionNames
		{
			get { return new List<string>(defaults.Keys); }
		}
	}
}
