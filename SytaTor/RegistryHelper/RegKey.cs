using Devart.Shell;
using Microsoft.Win32;

namespace RegistryHelper
{
	/// <summary>
	/// The product's key under HKEY_CURRENT_USER.
	/// </summary>
	internal static class RegKey
	{
		/// <summary>
		/// The key, made when it is opened for writing; null when it is opened for reading and
		/// does not exist.
		/// </summary>
		public static RegistryKey Open(IProductInfo productInfo, bool writable)
		{
			string path = ServiceManager.Shell.GetRegistryRoot(RegistryHive.CurrentUser);
			return writable ? Registry.CurrentUser.CreateSubKey(path) : Registry.CurrentUser.OpenSubKey(path);
		}
	}
}
