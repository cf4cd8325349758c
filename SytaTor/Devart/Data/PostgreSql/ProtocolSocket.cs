using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Devart.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// The TCP connection to the server: big-endian reads and buffered writes of protocol messages,
	/// with SSL (the SSLRequest, then the platform's SslStream) when SslOptions are given, and an
	/// HTTP CONNECT tunnel when a proxy host is set. Each member has two names, as the two protocol
	/// handlers call them (j()=ReadByte, h()=ReadInt, i()=ReadShort, l()=ReadZABString, ...).
	/// </summary>
	internal sealed class ProtocolSocket
	{
		private const int SslRequestCode = 80877103;

		private readonly TcpClient client;
		private readonly Stream input;
		private readonly Stream output;
		private readonly bool ssl;
		private readonly MemoryStream buffer = new MemoryStream();
		private readonly Stack<long> lengthPositions = new Stack<long>();
		private readonly byte[] scratch = new byte[8];
		private Encoding encoding;

		public ProtocolSocket(string host, int port, int timeout, SslOptions sslOptions, ProxyOptions proxyOptions, int socketParameter)
			: this(host, port, TextEncodings.DefaultEncoding(), timeout, sslOptions, proxyOptions, socketParameter)
		{
		}

		/// <param name="timeout">Seconds to wait for the connection; 0 waits without limit.</param>
		/// <param name="socketParameter">TCP keep-alive interval in seconds; 0 leaves it off.</param>
		public ProtocolSocket(string host, int port, Encoding encoding, int timeout, SslOptions sslOptions, ProxyOptions proxyOptions, int socketParameter)
		{
			this.encoding = encoding;
			client = new TcpClient();
			bool viaProxy = proxyOptions != null && !string.IsNullOrEmpty(proxyOptions.Host);
			string targetHost = string.IsNullOrEmpty(host) ? "localhost" : host;
			try
			{
				IAsyncResult connecting = viaProxy ? client.BeginConnect(proxyOptions.Host, proxyOptions.Port, null, null) : client.BeginConnect(targetHost, port, null, null);
				if (!connecting.AsyncWaitHandle.WaitOne(timeout > 0 ? timeout * 1000 : -1))
					throw new TimeoutException();
				client.EndConnect(connecting);
			}
			catch (Exception ex)
			{
				client.Close();
				throw new PgSqlException(string.Format(ErrorMessages.GetString("CannotConnect"), targetHost, port, ex.Message), "08001", ex);
			}
			client.NoDelay = true;
			if (socketParameter > 0)
				client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
			j(timeout * 1000);
			Stream stream = client.GetStream();
			if (viaProxy)
				OpenTunnel(stream, targetHost, port, proxyOptions);
			if (sslOptions != null)
			{
				WriteInt(8);
				WriteInt(SslRequestCode);
				stream.Write(buffer.GetBuffer(), 0, (int)buffer.Length);
				buffer.SetLength(0);
				int answer = stream.ReadByte();
				if (answer != 'S')
				{
					client.Close();
					throw new PgSqlException(ErrorMessages.GetString("SslNotSupported"));
				}
				SslStream sslStream = new SslStream(stream, false, (s, c, ch, e) => ValidateServer(sslOptions, c, ch, e));
				X509CertificateCollection clientCertificates = new X509CertificateCollection();
				if (!string.IsNullOrEmpty(sslOptions.Cert))
					clientCertificates.Add(new X509Certificate2(sslOptions.Cert));
				try
				{
					sslStream.AuthenticateAsClient(targetHost, clientCertificates, SslProtocols.Tls12, false);
				}
				catch (Exception ex)
				{
					client.Close();
					throw new PgSqlException(ErrorMessages.GetString("SslHandshakeFailed") + " " + ex.Message, ex);
				}
				stream = sslStream;
				ssl = true;
			}
			output = stream;
			input = new BufferedStream(stream, 8192);
		}

		/// <summary>
		/// Without a CA certificate any server certificate is taken (the traffic is still encrypted);
		/// with one, the server's chain must end in it.
		/// </summary>
		private static bool ValidateServer(SslOptions options, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
		{
			if (string.IsNullOrEmpty(options.CACert))
				return true;
			if (certificate == null)
				return false;
			X509Certificate2 ca = new X509Certificate2(options.CACert);
			X509Chain custom = new X509Chain();
			custom.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
			custom.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
			custom.ChainPolicy.ExtraStore.Add(ca);
			if (!custom.Build(new X509Certificate2(certificate)))
				return false;
			X509ChainElement root = custom.ChainElements[custom.ChainElements.Count - 1];
			return root.Certificate.Thumbprint == ca.Thumbprint;
		}

		private static void OpenTunnel(Stream stream, string host, int port, ProxyOptions proxy)
		{
			StringBuilder request = new StringBuilder();
			request.AppendFormat("CONNECT {0}:{1} HTTP/1.1\r\nHost: {0}:{1}\r\n", host, port);
			if (!string.IsNullOrEmpty(proxy.User))
				request.Append("Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(proxy.User + ":" + proxy.Password)) + "\r\n");
			request.Append("\r\n");
			byte[] data = Encoding.ASCII.GetBytes(request.ToString());
			stream.Write(data, 0, data.Length);
			// The reply head ends with an empty line; the status line decides.
			StringBuilder head = new StringBuilder();
			while (!head.ToString().EndsWith("\r\n\r\n"))
			{
				int b = stream.ReadByte();
				if (b < 0)
					break;
				head.Append((char)b);
			}
			string[] status = head.ToString().Split(' ');
			if (status.Length < 2 || status[1] != "200")
				throw new PgSqlException(string.Format(ErrorMessages.GetString("ProxyRefused"), head.ToString().Split('\r')[0]));
		}

		#region Reading

		public char ReadByte()
		{
			int b;
			try
			{
				b = input.ReadByte();
			}
			catch (IOException ex)
			{
				throw ConnectionBroken(ex);
			}
			if (b < 0)
				throw ConnectionBroken(null);
			return (char)b;
		}

		public char j() { return ReadByte(); }

		public int ReadInt()
		{
			ReadBytes(scratch, 0, 4);
			return (scratch[0] << 24) | (scratch[1] << 16) | (scratch[2] << 8) | scratch[3];
		}

		public int h() { return ReadInt(); }

		public short ReadShort()
		{
			ReadBytes(scratch, 0, 2);
			return (short)((scratch[0] << 8) | scratch[1]);
		}

		public short i() { return ReadShort(); }

		/// <summary>
		/// Reads a zero-terminated string in the connection's encoding.
		/// </summary>
		public string ReadZABString()
		{
			MemoryStream text = new MemoryStream();
			char c;
			while ((c = ReadByte()) != 0)
				text.WriteByte((byte)c);
			return encoding.GetString(text.GetBuffer(), 0, (int)text.Length);
		}

		public string l() { return ReadZABString(); }

		public byte[] ReadBytes(int count)
		{
			byte[] data = new byte[count];
			ReadBytes(data, 0, count);
			return data;
		}

		public byte[] h(int count) { return ReadBytes(count); }

		public void ReadBytes(byte[] data, int offset, int count)
		{
			try
			{
				while (count > 0)
				{
					int read = input.Read(data, offset, count);
					if (read <= 0)
						throw ConnectionBroken(null);
					offset += read;
					count -= read;
				}
			}
			catch (IOException ex)
			{
				throw ConnectionBroken(ex);
			}
		}

		public void i(byte[] data, int offset, int count) { ReadBytes(data, offset, count); }

		/// <summary>
		/// Fills the whole array.
		/// </summary>
		public void g(byte[] data) { ReadBytes(data, 0, data.Length); }

		private PgSqlException ConnectionBroken(Exception inner)
		{
			return new PgSqlException(ErrorMessages.GetString("ConnectionBroken"), "08006", inner);
		}

		#endregion

		#region Writing

		public void WriteByte(char value) { buffer.WriteByte((byte)value); }

		public void g(char value) { WriteByte(value); }

		public void WriteInt(int value)
		{
			buffer.WriteByte((byte)(value >> 24));
			buffer.WriteByte((byte)(value >> 16));
			buffer.WriteByte((byte)(value >> 8));
			buffer.WriteByte((byte)value);
		}

		public void i(int value) { WriteInt(value); }

		public void WriteShort(short value)
		{
			buffer.WriteByte((byte)(value >> 8));
			buffer.WriteByte((byte)value);
		}

		/// <summary>
		/// Writes the string in the connection's encoding and a terminating zero.
		/// </summary>
		public void WriteString(string value)
		{
			WriteBytes(encoding.GetBytes(value ?? string.Empty));
			buffer.WriteByte(0);
		}

		public void g(string value) { WriteString(value); }

		/// <summary>
		/// Writes the string into a field of fixed size, padded with zeros (cut if longer).
		/// </summary>
		public void g(string value, int size)
		{
			byte[] data = encoding.GetBytes(value ?? string.Empty);
			int count = Math.Min(data.Length, size);
			buffer.Write(data, 0, count);
			for (int k = count; k < size; k++)
				buffer.WriteByte(0);
		}

		public void WriteBytes(byte[] data) { buffer.Write(data, 0, data.Length); }

		public void h(byte[] data) { WriteBytes(data); }

		public void WriteBytes(byte[] data, int offset, int count) { buffer.Write(data, offset, count); }

		public void j(byte[] data, int offset, int count) { WriteBytes(data, offset, count); }

		/// <summary>
		/// Starts a message body: a length word that WriteNull fills in.
		/// </summary>
		public void WriteLength()
		{
			lengthPositions.Push(buffer.Length);
			WriteInt(0);
		}

		/// <summary>
		/// Ends the message that WriteLength started: its length word gets the body size, itself
		/// included.
		/// </summary>
		public void WriteNull()
		{
			long start = lengthPositions.Pop();
			int length = (int)(buffer.Length - start);
			byte[] data = buffer.GetBuffer();
			data[start] = (byte)(length >> 24);
			data[start + 1] = (byte)(length >> 16);
			data[start + 2] = (byte)(length >> 8);
			data[start + 3] = (byte)length;
		}

		/// <summary>
		/// Before a new request: with keepOutput false, bytes of a message left half-written by a
		/// failed call are dropped.
		/// </summary>
		public void g(bool keepOutput)
		{
			if (keepOutput)
				return;
			buffer.SetLength(0);
			lengthPositions.Clear();
		}

		/// <summary>
		/// Sends what was written.
		/// </summary>
		public void m()
		{
			try
			{
				output.Write(buffer.GetBuffer(), 0, (int)buffer.Length);
				output.Flush();
			}
			catch (IOException ex)
			{
				throw ConnectionBroken(ex);
			}
			finally
			{
				buffer.SetLength(0);
			}
		}

		#endregion

		public Encoding r() { return encoding; }

		public void g(Encoding value) { encoding = value; }

		/// <summary>
		/// Read timeout in milliseconds; 0 waits without limit.
		/// </summary>
		public int t()
		{
			int value = client.ReceiveTimeout;
			return value < 0 ? 0 : value;
		}

		public void j(int milliseconds)
		{
			client.ReceiveTimeout = milliseconds;
			client.SendTimeout = milliseconds;
		}

		public bool u() { return ssl; }

		public IPEndPoint v() { return (IPEndPoint)client.Client.RemoteEndPoint; }

		public void g()
		{
			try
			{
				output.Close();
			}
			catch (IOException)
			{
			}
			client.Close();
		}
	}
}
