namespace Devart.Data.PostgreSql
{
  using System.Xml;
	using System.Xml.Serialization;
	using System.Data.SqlTypes;

	/// <summary>
	/// Represents a PostgreSQL line segment.
	/// </summary>
	[System.Serializable]
	public struct PgSqlLSeg : INullable, IXmlSerializable
	{
		private PgSqlPoint startPoint;
		private PgSqlPoint endPoint;
		/// <summary>
		/// Initializes a new instance of the PgSqlLSeg structure.
		/// </summary>
		/// <param name="x1">The x coordinate of the start point.</param>
		/// <param name="y1">The y coordinate of the start point.</param>
		/// <param name="x2">The x coordinate of the end point.</param>
		/// <param name="y2">The y coordinate of the end point.</param>
		public PgSqlLSeg(double x1, double y1, double x2, double y2)
		{
			this.startPoint = new PgSqlPoint(x1, y1);
			this.endPoint = new PgSqlPoint(x2, y2);
		}
		
		/// <summary>
		/// Initializes a new instance of the PgSqlLSeg structure.
		/// </summary>
		/// <param name="startPoint">The start point of the segment.</param>
		/// <param name="endPoint">The end point of the segment.</param>
		public PgSqlLSeg(PgSqlPoint startPoint, PgSqlPoint endPoint)
		{
			this.startPoint = startPoint;
			this.endPoint = endPoint;
		}
		
		/// <summary>
		/// Represents a value indicating the start point of the lseg.
		/// </summary>
		public PgSqlPoint StartPoint
		{
			get { return this.startPoint; }
		}

		/// <summary>
		/// Represents a value indicating the end point of the lseg.
		/// </summary>
		public PgSqlPoint EndPoint
		{
			get { return this.endPoint; }
		}
		
		/// <summary>
		/// Gets a value indicating whether the PgSqlLSeg structure is null.
		/// </summary>
		public bool IsNull
		{
			// A segment is null when either endpoint is null.
			get { return (this.startPoint.IsNull || this.endPoint.IsNull); }
		}

		/// <summary>
		/// Represents a null value.
		/// </summary>
		public static PgSqlLSeg Null = new PgSqlLSeg(PgSqlPoint.Null, PgSqlPoint.Null);

		/// <summary>
		/// Converts the lseg to its string representation.
		/// </summary>
		/// <returns>The string representation of PgSqlLSeg.</returns>
		public override string ToString()
		{
			if (this.IsNull) return string.Empty;
			// Square brackets match the server's lseg text form; Parse skips the first character
			// without checking which bracket it is.
			return string.Format("[{0},{1}]", this.startPoint, this.endPoint);
		}

		/// <summary>
		/// Indicates whether the specified instances are equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are equal; otherwise, false.</returns>
		public static bool operator == (PgSqlLSeg left, PgSqlLSeg right)
		{
			// Unlike the other types, there is no separate null branch. Null points compare equal
			// through the point operator, so two null segments are equal.
			if (left.StartPoint == right.StartPoint &&
				left.EndPoint == right.EndPoint)
			{
				return true;
			}
			else return false;
		}
		
		/// <summary>
		/// Indicates whether the specified instances are not equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are not equal; otherwise, false.</returns>
		public static bool operator != (PgSqlLSeg left, PgSqlLSeg right)
		{
			if (left.StartPoint != right.StartPoint ||
				left.EndPoint != right.EndPoint)
			{
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Parses the specified string to the PgSqlLSeg structure.
		/// </summary>
		/// <param name="val">The string to parse.</param>
		/// <returns>The result of parsing the string.</returns>
		public static PgSqlLSeg Parse(string val)
		{
		  // Spaces are removed so the fixed skips below line up with the compact form
		  // "[(1,2),(3,4)]".
		  val = val.Replace(" ","");
		  if (Devart.Common.Utils.IsEmpty(val) || val.ToLower().IndexOf("null") > -1)
		    return PgSqlLSeg.Null;

		  // Index 1 skips the opening '[' so that ParseAt starts at the first '('.
		  int ind = 1;

		  PgSqlPoint startPoint = PgSqlPoint.ParseAt(val, ref ind);
		  // ParseAt leaves ind on the first point's ')'. Adding 2 skips ")," to reach the second
		  // '('.
		  ind+=2;
		  PgSqlPoint endPoint = PgSqlPoint.ParseAt(val, ref ind);

		  return new PgSqlLSeg(startPoint, endPoint);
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
			if (obj is PgSqlLSeg)
			{
				return ((PgSqlLSeg)obj == this);
			}
			else if (obj != null && obj.Equals(System.DBNull.Value) && this.IsNull) return true;
			return false;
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
				this.startPoint = PgSqlPoint.Null;
				this.endPoint = PgSqlPoint.Null;
			}
			else
			{
				PgSqlLSeg seg = PgSqlLSeg.Parse(reader.ReadElementString());
				this.startPoint = seg.startPoint;
				this.endPoint = seg.endPoint;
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
