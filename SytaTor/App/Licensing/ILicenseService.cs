using System.ServiceModel;

namespace App.Licensing
{
	/// <summary>
	/// The licence service of a network licence server (net.tcp).
	/// </summary>
	[ServiceContract]
	internal interface ILicenseService
	{
		[OperationContract]
		byte[] Activate(byte[] request);
	}
}
