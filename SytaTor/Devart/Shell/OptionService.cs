using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Devart.Shell
{
	/// <summary>
	/// Creates each option group once, from the shell or the first module that supplies it, with
	/// the values saved under HKCU &lt;root&gt;Options\&lt;group&gt;.
	/// </summary>
	internal sealed class OptionService : IOptionService
	{
		readonly Dictionary<string, IOptionGroup> groups = new Dictionary<string, IOptionGroup>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, IOptionGroup> edits = new Dictionary<string, IOptionGroup>(StringComparer.OrdinalIgnoreCase);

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

		public IOptionGroup GetOptionGroup(string group)
		{
			IOptionGroup result;
			if (groups.TryGetValue(group, out result))
				return result;
			result = Create(group);
			SimpleOptionGroup simple = result as SimpleOptionGroup;
			if (simple != null)
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath(group)))
					if (key != null)
						simple.Load(key);
			if (result != null)
				groups[group] = result;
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

		public IOptionGroup StartEditGroup(string group)
		{
			SimpleOptionGroup current = GetOptionGroup(group) as SimpleOptionGroup;
			if (current == null)
				return null;
			SimpleOptionGroup edit = (SimpleOptionGroup)Activator.CreateInstance(current.GetType(), true);
			edit.CopyFrom(current);
			edits[group] = edit;
			return edit;
		}

		public void FinishEditGroup(string group, bool apply)
		{
			IOptionGroup edit;
			if (!edits.TryGetValue(group, out edit))
				return;
			edits.Remove(group);
			if (!apply)
				return;
			((SimpleOptionGroup)GetOptionGroup(group)).CopyFrom((SimpleOptionGroup)edit);
			Save(group);
		}

		void Save(string group)
		{
			SimpleOptionGroup simple = GetOptionGroup(group) as SimpleOptionGroup;
			if (simple != null)
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath(group)))
					simple.Save(key);
			if (OptionsChanged != null)
				OptionsChanged(this, new OptionsChangedEventArgs(group, GetOptionGroup(group)));
		}
	}
}
