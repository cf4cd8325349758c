using System;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// GSSAPI/SSPI token exchange for integrated security. It needs the platform's Kerberos or
	/// Negotiate library, which this build does not bind, so a server asking for it gets a clear
	/// error.
	/// </summary>
	internal sealed class GssAuthenticator
	{
		public GssAuthenticator(string servicePrincipal, string serviceName, bool gss)
		{
			throw new PlatformNotSupportedException(ErrorMessages.GetString("GssNotSupported"));
		}

		public byte[] a(byte[] serverToken)
		{
			throw new PlatformNotSupportedException(ErrorMessages.GetString("GssNotSupported"));
		}
	}
}
