namespace Devart.SytaTor.Utils
{
	/// <summary>
	/// Connection names: a name is kept as a registry key's name, so it holds no backslash and
	/// no spaces around it.
	/// </summary>
	public static class ConnectionNameUtils
	{
		public static string Validate(string name)
		{
			return (name ?? string.Empty).Trim().Replace('\\', '_');
		}
	}
}
