using System.Globalization;
using Microsoft.Win32;

namespace Devart.Shell
{
	/// <summary>
	/// The running shell as its parts see it.
	/// </summary>
	public interface IShell
	{
		IdeType IdeType { get; }

		IProductInfo ProductInfo { get; }

		CultureInfo LocaleInfo { get; }

		/// <summary>
		/// The product's registry key path under the hive, ending with a backslash.
		/// </summary>
		string GetRegistryRoot(RegistryHive hive);

		/// <summary>
		/// The product's registry key path under HKCU, ending with a backslash.
		/// </summary>
		string RegistryRoot { get; }

		/// <summary>
		/// The main window is about to close; a handler may cancel.
		/// </summary>
		event IdeClosingEventHandler IdeClosing;

		/// <summary>
		/// The main window closes; the modules are detached next.
		/// </summary>
		event ModulesUnloadingEventHandler ModulesUnloading;
	}
}
