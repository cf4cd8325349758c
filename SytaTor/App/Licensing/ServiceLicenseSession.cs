using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.ServiceModel;
using System.Threading;

namespace App.Licensing
{
	/// <summary>
	/// A licence a licence service (ILicenseService over net.tcp) granted to this process, kept by
	/// its session key and renewed at the interval the service gave. A renewal the service refuses
	/// ends the session.
	/// </summary>
	internal sealed class ServiceLicenseSession
	{
		static readonly Dictionary<string, ServiceLicenseSession> sessions = new Dictionary<string, ServiceLicenseSession>();

		readonly byte[] hardwareId;
		readonly ILicenseService service;
		readonly ChannelFactory<ILicenseService> channelFactory;

		public Timer RenewTimer;

		public ServiceLicenseSession(ulong key, byte[] hardwareId, Guid serverId, int seats, string serviceUrl, int renewSeconds, MachineLicenseProvider.LicenseRecord record, ILicenseService service, ChannelFactory<ILicenseService> channelFactory)
		{
			this.hardwareId = hardwareId;
			this.service = service;
			this.channelFactory = channelFactory;
			ServiceUrl = serviceUrl;
			SessionKey = key.ToString("X16", CultureInfo.InvariantCulture);
		}

		public string SessionKey { get; private set; }

		public string ServiceUrl { get; set; }

		public NetTcpBinding Binding { get; set; }

		public NetworkCredential Credential { get; set; }

		public static void Register(string sessionKey, ServiceLicenseSession session)
		{
			lock (sessions)
				sessions[sessionKey] = session;
		}

		/// <summary>
		/// Asks the service again with the session's hardware id.
		/// </summary>
		public void OnRenew(object state)
		{
			byte[] reply;
			try
			{
				reply = service.Activate(hardwareId);
			}
			catch (Exception)
			{
				reply = null;
			}
			if (reply == null || reply.Length == 0 || reply[0] != 0)
				Release(false);
		}

		void Release(bool processExit)
		{
			lock (sessions)
				sessions.Remove(SessionKey);
			Timer timer = Interlocked.Exchange(ref RenewTimer, null);
			if (timer != null)
				timer.Dispose();
			if (processExit)
				channelFactory.Abort();
			else
				channelFactory.Close();
		}

		public static void ReleaseAll(bool processExit)
		{
			List<ServiceLicenseSession> all;
			lock (sessions)
				all = new List<ServiceLicenseSession>(sessions.Values);
			foreach (ServiceLicenseSession session in all)
				session.Release(processExit);
		}

		public static void CloseAll()
		{
			ReleaseAll(false);
		}
	}
}
