using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace Devart.Shell
{
	/// <summary>
	/// Creates each option group once, from the shell or the first module that supplies it, with
	/// the values saved under HKCU &lt;root&gt;Options\&lt;group&gt;. The options kept are those of a
	/// SimpleOptionGroup and the [Persistent] ones of an OptionGroup.
	/// </summary>
	internal sealed class OptionService : IOptionService
	{
		/// <summary>
		/// An open edit of a group: the copy the pages edit, how many pages hold it, and whether one
		/// of them asked to keep the edits.
		/// </summary>
		sealed class Edit
		{
			public IOptionGroup Copy;
			public int Count;
			public bool Apply;
		}

		readonly Dictionary<string, IOptionGroup> groups = new Dictionary<string, IOptionGroup>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, Edit> edits = new Dictionary<string, Edit>(StringComparer.OrdinalIgnoreCase);

		static string KeyPath(string group)
		{
			return ServiceManager.Shell.GetRegistryRoot(RegistryHive.CurrentUser) + "Options\\" + group;
		}

		IOptionGroup Create(string group)
		{
			IOptionGroup result = (ServiceManager.Shell as IOptionProvider)?.CreateOptionGroup(group);
			if (result == null)
				foreach (IModule module in ServiceManager.Modules.LoadedModules)
					if ((result = module.CreateOptionGroup(group)) != null)
						break;
			return result;
		}

		/// <summary>
		/// The names of the options of a group that are kept across runs.
		/// </summary>
		internal static IEnumerable<string> OptionNames(IOptionGroup group)
		{
			SimpleOptionGroup simple = group as SimpleOptionGroup;
			if (simple != null)
				return simple.OptionNames;
			if (group is OptionGroup)
				return OptionGroup.OptionGroupInfo.FromType(group.GetType()).Options
					.Where(o => Attribute.IsDefined(o.MemberInfo, typeof(PersistentAttribute))).Select(o => o.MemberInfo.Name).ToList();
			return Enumerable.Empty<string>();
		}

		/// <summary>
		/// The type of an option's values: its property's, else its default's or its value's.
		/// </summary>
		internal static Type OptionType(IOptionGroup group, string name)
		{
			PropertyInfo property = group is OptionGroup ? group.GetType().GetProperty(name) : null;
			if (property != null)
				return property.PropertyType;
			object value = group.GetDefaultValue(name) ?? group.GetValue(name);
			return value == null ? typeof(string) : value.GetType();
		}

		static void CopyValues(IOptionGroup from, IOptionGroup to)
		{
			foreach (string name in OptionNames(from))
				to.SetValue(name, from.GetValue(name));
		}

		/// <summary>
		/// Reads the values saved under the key; a value that no longer converts keeps its default.
		/// </summary>
		static void Load(IOptionGroup group, RegistryKey key)
		{
			foreach (string name in OptionNames(group))
			{
				object saved = key.GetValue(name);
				if (saved == null)
					continue;
				try
				{
					group.SetValue(name, TypeDescriptor.GetConverter(OptionType(group, name)).ConvertFromInvariantString(saved.ToString()));
				}
				catch (Exception ex)
				{
					ServiceManager.TraceException(group, ex);
				}
			}
		}

		public IOptionGroup GetOptionGroup(string group)
		{
			IOptionGroup result;
			if (groups.TryGetValue(group, out result))
				return result;
			result = Create(group);
			if (result != null)
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath(group)))
					if (key != null)
						Load(result, key);
				groups[group] = result;
			}
			return result;
		}

		public object GetValue(string group, string name)
		{
			IOptionGroup result = GetOptionGroup(group);
			return result == null ? null : result.GetValue(name);
		}

		public object GetDefaultValue(string group, string name)
		{
			IOptionGroup result = GetOptionGroup(group);
			return result == null ? null : result.GetDefaultValue(name);
		}

		public event EventHandler<OptionsChangedEventArgs> OptionsChanged;

		public void SetValue(string group, string name, object value)
		{
			GetOptionGroup(group).SetValue(name, value);
			Save(group);
		}

		/// <summary>
		/// The pages that edit one group at the same time share its copy; the copy is kept when the
		/// last of them finishes, if any of them applied.
		/// </summary>
		public IOptionGroup StartEditGroup(string group)
		{
			Edit edit;
			if (edits.TryGetValue(group, out edit))
			{
				edit.Count++;
				return edit.Copy;
			}
			IOptionGroup current = GetOptionGroup(group);
			if (current == null)
				return null;
			IOptionGroup copy = (IOptionGroup)Activator.CreateInstance(current.GetType(), true);
			CopyValues(current, copy);
			edits[group] = new Edit { Copy = copy, Count = 1 };
			return copy;
		}

		public void FinishEditGroup(string group, bool apply)
		{
			Edit edit;
			if (!edits.TryGetValue(group, out edit))
				return;
			edit.Apply |= apply;
			if (--edit.Count > 0)
				return;
			edits.Remove(group);
			if (!edit.Apply)
				return;
			CopyValues(edit.Copy, GetOptionGroup(group));
			Save(group);
		}

		void Save(string group)
		{
			IOptionGroup options = GetOptionGroup(group);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath(group)))
				foreach (string name in OptionNames(options))
				{
					object value = options.GetValue(name);
					if (value != null)
						key.SetValue(name, TypeDescriptor.GetConverter(OptionType(options, name)).ConvertToInvariantString(value));
				}
			if (OptionsChanged != null)
				OptionsChanged(this, new OptionsChangedEventArgs(group, options));
		}
	}
}
