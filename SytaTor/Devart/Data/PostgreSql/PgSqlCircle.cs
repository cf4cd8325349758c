namespace Devart.Data.PostgreSql
{
  using System.Xml;
	using System.Xml.Serialization;
	using System.Data.SqlTypes;
	using System.Globalization;

	/// <summary>
	/// Represents a circle in PostgreSQL.
	/// </summary>
	[System.Serializable]
	public struct PgSqlCircle : INullable, IXmlSerializable
	{
		private PgSqlPoint center;
		private double radius;
		/// <summary>
		/// Initializes a new instance of the PgSqlCircle structure.
		/// </summary>
		/// <param name="center">The center point of the circle.</param>
		/// <param name="radius">The radius of the circle.</param>
		public PgSqlCircle(PgSqlPoint center, double radius)
		{
			this.center = center;
			this.radius = radius;
		}
		
		/// <summary>
		/// Initializes a new instance of the PgSqlCircle structure.
		/// </summary>
		/// <param name="x">A double number that specifies the x coordinate of the center point.</param>
		/// <param name="y">A double number that specifies the y coordinate of the center point.</param>
		/// <param name="radius">A double number that specifies the radius of the circle.</param>
		public PgSqlCircle(double x, double y, double radius)
		{
			this.center = new PgSqlPoint(x, y);
			this.radius = radius;
		}
		
		/// <summary>
		/// Represents a value indicating the coordinates of the circle center point. 
		/// </summary>
		public PgSqlPoint Center
		{
			get { return this.center; }
		}

		/// <summary>
		/// Represents a value indicating the radius of the circle.
		/// </summary>
		public double Radius
		{
			get { return this.radius; }
		}
		
		/// <summary>
		/// Returns a value indicating whether the PgSqlCircle structure is null.
		/// </summary>
		public bool IsNull
		{
			// Only the center decides nullness, so the radius is ignored for a null circle.
			get { return this.center.IsNull; }
		}
		
		/// <summary>
		/// Represents a null value.
		/// </summary>
		public static PgSqlCircle Null = new PgSqlCircle(PgSqlPoint.Null, 0);
		
		/// <summary>
		/// Indicates whether the specified instances are equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are equal; otherwise, false.</returns>
		public static bool operator == (PgSqlCircle left, PgSqlCircle right)
		{
			if (left.IsNull)
			{
				if (right.IsNull) return true;
				else return false;
			}
			else if (right.IsNull) return false;
			// Radius is compared exactly as a double, with no tolerance.
			if (left.Center == right.Center &&
				left.Radius == right.Radius)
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
		public static bool operator != (PgSqlCircle left, PgSqlCircle right)
		{
			if (left.IsNull)
			{
				if (right.IsNull) return false;
				else return true;
			}
			else if (right.IsNull) return true;
			if (left.Center != right.Center ||
				left.Radius != right.Radius)
			{
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Parses the specified string to the PgSqlCircle structure.
		/// </summary>
		/// <param name="val">The string to parse.</param>
		/// <returns>The result of parsing the string.</returns>
		public static PgSqlCircle Parse(string val)
		{
		  // Spaces are stripped first, because the fixed offsets below assume compact text such as
		  // "<(1,2),3>".
		  val = val.Replace(" ","");
		  if (Devart.Common.Utils.IsEmpty(val) || val.ToLower().IndexOf("null") > -1)
		    return PgSqlCircle.Null;

		  // Index 1 skips the leading '<', so the center point starts at its '('.
		  int ind = 1;
		  PgSqlPoint point = PgSqlPoint.ParseAt(val, ref ind);
		  // After ParseAt, ind points at the center's ')'. Skipping ")," and dropping the final
		  // '>' leaves the radius. For "<(1,2),3>", ind = 5, giving Substring(7, 1) = "3".
		  string s = val.Substring(ind+2, val.Length-ind-3);
		  double dbl = double.Parse(s, NumberFormatInfo.InvariantInfo);
		  
		  return new PgSqlCircle(point, dbl);
		}

		/// <summary>
		/// Converts the circle to its string representation.
		/// </summary>
		/// <returns>The string representation of the PgSqlCircle.</returns>
		public override string ToString()
		{
			if (this.IsNull) return string.Empty;
			
			// Clones the current culture and forces '.' as the decimal separator, so the output
			// stays parseable by invariant-culture Parse.
			NumberFormatInfo nfi = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			nfi.NumberDecimalSeparator = ".";
			
			return string.Format(nfi, "<{0},{1}>", this.center, this.radius);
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
			if (obj is PgSqlCircle)
			{
				return ((PgSqlCircle)obj == this);
			}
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
				// Only the center is reset; a null circle keeps whatever radius it already held.
				this.center = PgSqlPoint.Null;
			}
			else
			{
				// Parse strips spaces itself, so element text with spaces is accepted.
				PgSqlCircle circle = PgSqlCircle.Parse(reader.ReadElementString());
				this.center = circle.center;
				this.radius = circle.radius;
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
