using System;
using System.Threading;

namespace App.Licensing
{
	/// <summary>
	/// The licence a licence server granted to this process, renewed at the interval it gave. A
	/// renewal the server refuses or does not answer ends the session.
	/// </summary>
	internal sealed class LocalLicenseSession
	{
		public static LocalLicenseSession Current;

		readonly ulong key;
		readonly byte[] hardwareId;
		readonly Guid serverId;
		readonly int seats;
		readonly string serverAddress;
		readonly int renewSeconds;
		readonly MachineLicenseProvider.LicenseRecord record;

		public Timer RenewTimer;

		public LocalLicenseSession(ulong key, byte[] hardwareId, Guid serverId, int seats, string serverAddress, int renewSeconds, MachineLicenseProvider.LicenseRecord record)
		{
			this.key = key;
			this.hardwareId = hardwareId;
			this.serverId = serverId;
			this.seats = seats;
			this.serverAddress = serverAddress;
			this.renewSeconds = renewSeconds;
			this.record = record;
		}

		/// <summary>
		/// Asks the server again with the session's key and hardware id.
		/// </summary>
		public void OnRenew(object state)
		{
			byte[] request = new byte[9 + hardwareId.Length];
			request[0] = 2;
			Array.Copy(BitConverter.GetBytes(key), 0, request, 1, 8);
			Array.Copy(hardwareId, 0, request, 9, hardwareId.Length);
			byte[] reply;
			try
			{
				reply = new LicenseVerifier(serverAddress).Send(request);
			}
			catch (Exception)
			{
				reply = null;
			}
			if (reply == null || reply.Length == 0 || reply[0] != 0)
				Close();
		}

		public void Close()
		{
			Timer timer = Interlocked.Exchange(ref RenewTimer, null);
			if (timer != null)
				timer.Dispose();
			Interlocked.CompareExchange(ref Current, null, this);
		}
	}
}
