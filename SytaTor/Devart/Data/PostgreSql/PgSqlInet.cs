namespace Devart.Data.PostgreSql
{
  using System;
  using System.Xml;
	using System.Xml.Serialization;
	using System.Data.SqlTypes;
	using System.Net;

	/// <summary>
	/// Represents a structure that holds the PostgreSql Inet datatype.
	/// </summary>
	[System.Serializable]	
	public struct PgSqlInet : INullable, IComparable, IXmlSerializable
	{
		private IPAddress address;
		private bool isNull;
		private byte netmaskBits;
		/// <summary>
		/// Initializes a new instance of the PgSqlInet structure.
		/// </summary>
		/// <param name="address">Initializes the Address property</param>
		public PgSqlInet(IPAddress address) 
			: this(address, 0)
		{
			// The chained constructor sets the mask to 0, and this line replaces it with the
			// full-address width: 128 bits for IPv6 and 32 otherwise.
			this.netmaskBits = (this.address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? (byte)128 : (byte)32);
		}

		/// <summary>
		/// Initializes a new instance of the PgSqlInet structure.
		/// </summary>
		/// <param name="address">Initializes the Address property</param>
		public PgSqlInet(byte[] address) 
			: this(new IPAddress(address))
		{
			// The chained constructor already set the full width, so this recomputes the same
			// value.
			this.netmaskBits = (this.address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? (byte)128 : (byte)32);
		}

		/// <summary>
		/// Initializes a new instance of the PgSqlInet structure.
		/// </summary>
		/// <param name="address">Initializes the Address property</param>
		/// <param name="netmaskBits">Initializes the NetmaskBits property</param>

		public PgSqlInet(IPAddress address, byte netmaskBits)
		{
			// A null address is rejected; use PgSqlInet.Null for a null value.
			if (address == null)
				throw new ArgumentNullException("The address argument cannot be NULL.");
			this.address = address;
			this.netmaskBits = netmaskBits;
			this.isNull = false;
		}

		/// <summary>
		/// Initializes a new instance of the PgSqlInet structure.
		/// </summary>
		/// <param name="address">Initializes the Address property</param>
		/// <param name="netmaskBits">Initializes the NetmaskBits property</param>
		public PgSqlInet(byte[] address, byte netmaskBits) 
			: this(new IPAddress(address), netmaskBits)
		{
		}

		/// <summary>
		/// The constructor to initialize the PgSqlInet structure with a NULL value.
		/// </summary>
		internal PgSqlInet(bool dummy)
		{
			// The struct is reset first so that every field is assigned before the explicit values
			// below.
			this = new PgSqlInet();
			this.address = IPAddress.None;
			this.netmaskBits = 0;
			this.isNull = true;
		}
		
		/// <summary>
		/// Gets a value indicating whether the PgSqlInet structure is null.
		/// </summary>
		public bool IsNull
		{
			get { return this.isNull; }
		}
		
		/// <summary>
		/// Returns the represented IP-address.
		/// </summary>
		public IPAddress Address
		{
			get { return this.address; }
		}
		
		/// <summary>
		/// Returns the subnet mask bits.
		/// </summary>
		public byte NetmaskBits
		{
			get { return this.netmaskBits; }
		}
		
		/// <summary>
		/// Represents the null value.
		/// </summary>
		public static PgSqlInet Null = new PgSqlInet(true);
		
		/// <summary>
		/// Indicates whether the specified instances are equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are equal; otherwise, false.</returns>
		public static bool operator == (PgSqlInet left, PgSqlInet right)
		{
			// Equality goes through CompareTo, so address and mask bits must both match.
			return left.Equals(right);
		}
		
		/// <summary>
		/// Indicates whether the specified instances are not equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are not equal; otherwise, false.</returns>
		public static bool operator != (PgSqlInet left, PgSqlInet right)
		{
			return !left.Equals(right);
		}
		
		/// <summary>
		/// Parses the specified string to the PgSqlInet structure.
		/// </summary>
		/// <param name="value">The <see cref="System.String"/> to parse.</param>
		/// <returns> <see cref="Devart.Data.PostgreSql.PgSqlInet"/></returns>
		public static PgSqlInet Parse(string value)
		{
			// Only the exact text "NULL" in any case counts as null here, unlike the geometric
			// types, which match a substring.
			if (value == null || value == string.Empty || value.ToUpper() == "NULL")
				return PgSqlInet.Null;
			
			string[] inetParts = value.Split('/');
			if (inetParts.Length == 2)
			{
				// Address and mask bits
				return new PgSqlInet(IPAddress.Parse(inetParts[0]), byte.Parse(inetParts[1]));
			}
			else
			{
				// Address only
				return new PgSqlInet(IPAddress.Parse(value));
			}
		}
		
		/// <summary>
		/// Returns the hashcode for this instance.
		/// </summary>
		/// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns>true if the specified object and this instance are equal; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj is PgSqlInet)
				return (this.CompareTo(obj) == 0);
			else if (obj != null && obj.Equals(System.DBNull.Value) && this.IsNull) return true;
			return false;
		}

		/// <summary>
		/// Converts the inet value to its string representation.
		/// </summary>
		/// <returns>The string representation of the PgSqlInet.</returns>
		public override string ToString()
		{
			if (this.IsNull)
				return string.Empty;
			// The mask is always written, even at full width, so the text round-trips through
			// Parse.
			return string.Format("{0}/{1}", this.address.ToString(), this.netmaskBits);
		}

		/// <summary>
		/// Compares this instance to a specified object and returns an indication of their relative values.
		/// </summary>
		/// <param name="value">The object to compare with this instance.</param>
		/// <returns>An Integer that indicates that the value of this instance and value are equal or the order of the comparison.</returns>
		public int CompareTo(object value)
		{
			// Throws for any value that is not a PgSqlInet, including DBNull, rather than ordering
			// it.
			if (value is PgSqlInet)
				return this.CompareTo((PgSqlInet)value);
			else
				throw new System.InvalidOperationException("Wrong value type.");
		}
			
		/// <summary>
		/// Compares this instance to a specified object and returns an indication of their relative values.
		/// </summary>
		/// <param name="value">The <see cref="PgSqlInet"/> value to compare with this instance.</param>
		/// <returns>An Integer that indicates that the value of this instance and value are equal or the order of the comparison.</returns>	
		public int CompareTo(PgSqlInet value)
		{
			// Null sorts before every non-null value, and two nulls are equal.
			if (this.IsNull)
			{
				if (!value.IsNull) return -1;
				return 0;
			}
			if (value.IsNull) return 1;
			// For the same address, a smaller mask sorts first.
			if (this.address.Equals(value.address))
			{
				if (this.netmaskBits > value.netmaskBits)
				{
					return 1;
				}
				else if (this.netmaskBits < value.netmaskBits)
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				if (this.netmaskBits <= 32 && value.netmaskBits > 32)
					return -1;
				if (this.netmaskBits > 32 && value.netmaskBits <= 32)
					return 1;

				// Longer addresses sort after shorter ones, and same-length addresses compare
				// bytewise as unsigned big-endian values.
				byte[] aBytes = this.address.GetAddressBytes();
				byte[] bBytes = value.Address.GetAddressBytes();
				if (aBytes.Length > bBytes.Length)
				{
					return 1;
				}
				else if (aBytes.Length < bBytes.Length)
				{
					return -1;
				}
				else
				{
					for (int i = 0; i < aBytes.Length; i++)
					{
						if (aBytes[i] > bBytes[i])
						{
							return 1;
						}
						else if (aBytes[i] < bBytes[i])
						{
							return -1;
						}
					}
					return 0;
				}
			}
		}

		//--------------------------------------------------------------------
		#region IXmlSerializable Members
		System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			if (PgSqlUtils.ReadNullValueFromXml(reader))
			{
				// Only the flag is set; the address and mask keep their previous values.
				this.isNull = true;
			}
			else
			{
				PgSqlInet p = PgSqlInet.Parse(reader.ReadElementString());
				this.address = p.address;
				this.netmaskBits = p.netmaskBits;
				this.isNull = p.isNull;
			}
		}

		void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			if (this.IsNull) PgSqlUtils.WriteNullValueToXml(writer);
			else writer.WriteString(this.ToString());
		}
		#endregion
		//--------------------------------------------------------------------
	}
}
