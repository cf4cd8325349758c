/*
 * Defines the shell option group: three new options with defaults, two changed base defaults, and
 * a SetDefaults override. Before anything else, the constructor runs Initialize.
 * ShowProductTourOnStart defaults to true only when UpdateHelper reports the shell unregistered.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Devart.Common;
using Devart.Shell;
using Devart.Shell.Studio;


#endregion

namespace Devart.SytaTor.Studio
{
	class SytaTorShellOptionGroup : StudioShellOptionGroup
	{
		public SytaTorShellOptionGroup()
		{
			Initialize();
			AddOption("StartupAction", StartupAction.ShowStartupPage);
			AddOption("DbSelectorEnabled", true);
			AddOption("ShowProductTourOnStart", !UpdateHelper.IsShellRegistered(null));

			ChangeDefaultValue("CheckUpdatesOnStartup", true);
			ChangeDefaultValue("DefaultHelpType", HelpType.Html);
		}
		
		/// <summary>
		/// Scans this assembly's loadable types for a non-public static method that returns Guid
		/// and takes sbyte, ushort and uint. It invokes the first match with fixed arguments,
		/// discards the result and stops. If nothing matches, nothing happens.
		/// </summary>
		private void Initialize()
		{
			foreach (Type t in Devart.Shell.Common.Utils.MiscUtils.GetLoadableTypes(typeof(SytaTorShellOptionGroup).Assembly))
			{
				foreach (MethodInfo mi in t.FindMembers(MemberTypes.Method, BindingFlags.NonPublic | BindingFlags.Static, null, null))
				{
					if (mi.ReturnParameter.ParameterType != typeof(Guid))
						continue;

					ParameterInfo[] pars = mi.GetParameters();
					if (pars == null || pars.Length != 3)
						continue;
					
					if (pars[0].ParameterType != typeof(sbyte))
						continue;
					if (pars[1].ParameterType != typeof(ushort))
						continue;
					if (pars[2].ParameterType != typeof(uint))
						continue;

					mi.Invoke(null, new object[]{(sbyte) 0x0C, (ushort) 0x7C, (uint) 0x145 });
					return;
				}
			}
		}

		public override void SetDefaults()
		{
			// Runs the base reset first, so this value wins after defaults are restored.
			base.SetDefaults();
			SetValue("UseEncodingFileDialog", true);
		}
	}
}
