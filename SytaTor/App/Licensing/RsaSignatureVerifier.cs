using System.Security.Cryptography;

namespace App.Licensing
{
	/// <summary>
	/// Checks RSA signatures (SHA-1) under a public key given as XML.
	/// </summary>
	internal sealed class RsaSignatureVerifier
	{
		readonly RSACryptoServiceProvider rsa;

		public RsaSignatureVerifier(int keySize)
		{
			rsa = new RSACryptoServiceProvider(keySize);
		}

		public void FromXmlString(string xml)
		{
			rsa.FromXmlString(xml);
		}

		public bool Verify(byte[] data, byte[] signature)
		{
			return rsa.VerifyData(data, new SHA1CryptoServiceProvider(), signature);
		}
	}
}
