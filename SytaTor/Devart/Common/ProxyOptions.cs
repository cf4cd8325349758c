namespace Devart.Common
{
	/// <summary>
	/// HTTP proxy that a connection tunnels through (an HTTP CONNECT request); an empty host means
	/// no proxy.
	/// </summary>
	public sealed class ProxyOptions
	{
		private string host;
		private int port;
		private string user;
		private string password;

		public ProxyOptions()
			: this(string.Empty, 3128, string.Empty, string.Empty)
		{
		}

		public ProxyOptions(string host, int port, string user, string password)
		{
			this.host = host ?? string.Empty;
			this.port = port;
			this.user = user ?? string.Empty;
			this.password = password ?? string.Empty;
		}

		public event ProxyOptionsPropertyChanged PropertyChanged;

		public string Host
		{
			get { return host; }
			set { if (host != value) { host = value ?? string.Empty; Raise("Proxy Host", host); } }
		}

		public int Port
		{
			get { return port; }
			set { if (port != value) { port = value; Raise("Proxy Port", value); } }
		}

		public string User
		{
			get { return user; }
			set { if (user != value) { user = value ?? string.Empty; Raise("Proxy User", user); } }
		}

		public string Password
		{
			get { return password; }
			set { if (password != value) { password = value ?? string.Empty; Raise("Proxy Password", password); } }
		}

		/// <summary>
		/// True once any setting differs from its default.
		/// </summary>
		public bool ShouldSerialize()
		{
			return host.Length > 0 || port != 3128 || user.Length > 0 || password.Length > 0;
		}

		private void Raise(string name, object value)
		{
			if (PropertyChanged != null)
				PropertyChanged(name, value);
		}
	}
}
