using System;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Encoder of the "crypt" password method. PostgreSQL dropped that method in 8.4 and no server
	/// this program talks to asks for it, so it is not carried: a server asking for it gets a clear
	/// error.
	/// </summary>
	internal static class PasswordEncoder
	{
		public static string Encode(string salt, string password)
		{
			throw new NotSupportedException(ErrorMessages.GetString("CryptNotSupported"));
		}

		public static string a(string salt, string password)
		{
			return Encode(salt, password);
		}
	}
}
