/*
 * Holds SSL connection settings, namely a cipher list, a CA certificate, a client certificate, a
 * key and a mode, in a form a property grid can edit. Each setter stores a value only when it
 * differs from the current one and then raises the internal PropertyChanged event with a setting
 * name and the new value, so an owner can react to changes. Constructors assign fields directly
 * and raise no event. String getters turn unset values into empty strings, which IsConfigured
 * relies on to tell whether anything beyond the defaults was given.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Devart.Data.PostgreSql
{
	[TypeConverter(typeof(SslOptionsConverter))]
	public sealed class SslOptions
	{
		private string cipherList;

		private string caCert;

		private string cert;

		private string key;

		private SslMode sslMode;

		[DefaultValue(SslMode.Disable)]
		[DescriptionKey("SslOptions_SSLMode")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public SslMode SslMode
		{
			get
			{
				return sslMode;
			}
			set
			{
				// Unchanged values raise no event.
				if (SslMode != value)
				{
					sslMode = value;
					// The event name differs from the property name ("SSLMode" here, spaced names
					// such as "SSL Cert" elsewhere), so listeners must match these exact strings.
					RaiseChanged("SSLMode", value);
				}
			}
		}

		[Browsable(true)]
		[DescriptionKey("SslOptions_CipherList")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue("")]
		public string CipherList
		{
			get
			{
				// An unset value reads as an empty string, so callers never get null.
				if (cipherList == null)
				{
					return string.Empty;
				}
				return cipherList;
			}
			set
			{
				// The comparison uses the getter, so an unset list counts as "" when deciding
				// whether to store and raise.
				if (CipherList != value)
				{
					cipherList = value;
					RaiseChanged("SSL Cipher List", value);
				}
			}
		}

		[Editor("Devart.Data.PostgreSql.Design.SslOptionCACertEditor, Devart.Data.PostgreSql.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[Browsable(true)]
		[DescriptionKey("SslOptions_CACert")]
		[MergableProperty(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue("")]
		public string CACert
		{
			get
			{
				if (caCert == null)
				{
					return string.Empty;
				}
				return caCert;
			}
			set
			{
				if (CACert != value)
				{
					caCert = value;
					RaiseChanged("SSL CA Cert", value);
				}
			}
		}

		[DescriptionKey("SslOptions_Cert")]
		[MergableProperty(false)]
		[Browsable(true)]
		[Editor("Devart.Data.PostgreSql.Design.SslOptionCertEditor, Devart.Data.PostgreSql.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue("")]
		public string Cert
		{
			get
			{
				if (cert == null)
				{
					return string.Empty;
				}
				return cert;
			}
			set
			{
				if (Cert != value)
				{
					cert = value;
					RaiseChanged("SSL Cert", value);
				}
			}
		}

		[DefaultValue("")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(true)]
		[MergableProperty(false)]
		[DescriptionKey("SslOptions_Key")]
		[Editor("Devart.Data.PostgreSql.Design.SslOptionKeyEditor, Devart.Data.PostgreSql.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public string Key
		{
			get
			{
				if (key == null)
				{
					return string.Empty;
				}
				return key;
			}
			set
			{
				if (Key != value)
				{
					key = value;
					RaiseChanged("SSL Key", value);
				}
			}
		}

		/// <summary>
		/// Raised by RaiseChanged with the setting name and its new value.
		/// </summary>
		internal event OptionChangedHandler PropertyChanged;

		public SslOptions()
		{
		}

		public SslOptions(string caCert)
		{
			this.caCert = caCert;
		}

		public SslOptions(string caCert, string cert, string key)
		{
			this.caCert = caCert;
			this.cert = cert;
			this.key = key;
		}

		/// <summary>
		/// Assigns fields directly, so no change event is raised during construction.
		/// </summary>
		public SslOptions(string cipherList, string caCert, string cert, string key)
		{
			this.caCert = caCert;
			this.cipherList = cipherList;
			this.cert = cert;
			this.key = key;
		}

		public SslOptions(string cipherList, string caCert, string cert, string key, SslMode mode)
		{
			this.caCert = caCert;
			this.cipherList = cipherList;
			this.cert = cert;
			this.key = key;
			sslMode = mode;
		}

		/// <summary>
		/// Returns a fixed label rather than any setting, so nothing secret appears in display
		/// text.
		/// </summary>
		public override string ToString()
		{
			return "SslOptions";
		}

		internal bool IsConfigured()
		{
			// False only when all four strings are empty and the mode is Disable; for example,
			// setting only CACert makes it true.
			if (!(CipherList != "") && !(CACert != "") && !(Cert != "") && !(Key != "") && SslMode == SslMode.Disable)
			{
				return false;
			}
			return true;
		}

		private void RaiseChanged(string propertyName, object propertyValue)
		{
			// Without subscribers the event is null, so this check skips the call.
			if (PropertyChanged != null)
			{
				PropertyChanged(propertyName, propertyValue);
			}
		}
	}
}
