namespace Devart.Data.PostgreSql
{
  using System.Xml;
	using System.Xml.Serialization;
	using System.Data.SqlTypes;
	using System.Globalization;
	/// <summary>
	/// Represents a point in PostgreSQL.
	/// </summary>
	[System.Serializable]
	public struct PgSqlPoint : INullable, IXmlSerializable
	{
		private double x;
		private double y;
		/// <summary>
		/// The separate flag lets (0,0) be a real point distinct from Null.
		/// </summary>
		private bool isNull;
		/// <summary>
		/// Initializes a new instance of the PgSqlPoint structure.
		/// </summary>
		/// <param name="x">A double number that specifies the x coordinate of the point.</param>
		/// <param name="y">A double number that specifies the y coordinate of the point.</param>
		public PgSqlPoint(double x, double y)
		{
			this.x = x;
			this.y = y;
			this.isNull = false;
		}

		/// <summary>
		/// The argument is ignored; this constructor always builds the null point.
		/// </summary>
		internal PgSqlPoint(bool isNull)
		{
			this.x = 0;
			this.y = 0;
			this.isNull = true;
		}
		
		/// <summary>
		/// Represents a value indicating the horizontal position of the point.
		/// </summary>
		public double X
		{
			get { return this.x; }
		}

		/// <summary>
		/// Represents a value indicating the vertical position of the point.
		/// </summary>
		public double Y
		{
			get { return this.y; }
		}
		
		/// <summary>
		/// Gets a value indicating whether the PgSqlPoint structure is null.
		/// </summary>
		public bool IsNull
		{
			get { return this.isNull; }
		}
		
		/// <summary>
		/// Represents a null value.
		/// </summary>
		public static PgSqlPoint Null = new PgSqlPoint(true);
		
		/// <summary>
		/// Indicates whether the specified instances are equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are equal; otherwise, false.</returns>
		public static bool operator == (PgSqlPoint left, PgSqlPoint right)
		{
			if (left.IsNull)
			{
				if (right.IsNull) return true;
				else return false;
			}
			else if (right.IsNull) return false;
			// Coordinates are compared exactly as doubles.
			if (left.X == right.X &&
				left.Y == right.Y)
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
		public static bool operator != (PgSqlPoint left, PgSqlPoint right)
		{
			if (left.IsNull)
			{
				if (right.IsNull) return false;
				else return true;
			}
			else if (right.IsNull) return true;
			if (left.X != right.X ||
				left.Y != right.Y)
			{
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Parses the specified string to the PgSqlPoint structure.
		/// </summary>
		/// <param name="val">The string to parse.</param>
		/// <returns>The result of parsing the string.</returns>
		public static PgSqlPoint Parse(string val)
		{
		  // Any text containing "null" in any case yields Null.
		  if (Devart.Common.Utils.IsEmpty(val) || val.ToLower().IndexOf("null") > -1)
		    return PgSqlPoint.Null;
		    
		  int ind = 0;
		  return PgSqlPoint.ParseAt(val, ref ind);
		}
		
		/// <summary>
		/// The caller must pass start pointing at '('. On return, start points at the matching ')',
		/// which lets container parsers continue from there.
		/// </summary>
		internal static PgSqlPoint ParseAt(string val, ref int start)
		{
		  int end = val.IndexOf(')',start);
		  // Takes "(x,y)" including both brackets. For "(1.5,2)" with start 0, end is 6.
		  string s = val.Substring(start, end-start+1);
		  start = end;
		  // Removes the leading '(' and the trailing ')', leaving "x,y".
		  s = s.Remove(0, 1).Remove(s.Length-2, 1);
		  
		  string[] sa = s.Split(new char[] {','});
		  
		  // Parsing is invariant-culture, so '.' is always the decimal separator.
		  double x = double.Parse(sa[0], NumberFormatInfo.InvariantInfo);
		  double y = double.Parse(sa[1], NumberFormatInfo.InvariantInfo);
		    
		  return new PgSqlPoint(x, y);
		}

		/// <summary>
		/// Hashes points in order, as path and polygon equality compares them, so equal point
		/// arrays hash alike.
		/// </summary>
		internal static int GetPointsHashCode(PgSqlPoint[] points)
		{
			int hash = points.Length;
			for (int i=0; i<points.Length; i++)
			{
				hash = unchecked(hash * 31 + points[i].GetHashCode());
			}
			return hash;
		}

		/// <summary>
		/// Converts the point to its string representation.
		/// </summary>
		/// <returns>The string representation of the PgSqlPoint.</returns>
		public override string ToString()
		{
			if (IsNull) return string.Empty;
			
			// A cloned culture with '.' as the decimal separator keeps the output readable by the
			// invariant-culture Parse.
			NumberFormatInfo nfi = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			nfi.NumberDecimalSeparator = ".";
			
			return string.Format(nfi, "({0},{1})", x, y);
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
			if (obj is PgSqlPoint)
			{
				return ((PgSqlPoint)obj == this);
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
				// Only the flag is set; x and y keep their previous values but are ignored while
				// null.
				this.isNull = true;
			}
			else
			{
				PgSqlPoint point = PgSqlPoint.Parse(reader.ReadElementString());
				this.x = point.x;
				this.y = point.y;
				this.isNull = point.isNull;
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
