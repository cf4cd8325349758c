namespace Devart.Data.PostgreSql
{
  using System.Xml;
	using System.Xml.Serialization;
	using System.Data.SqlTypes;
	using System.Collections;

	/// <summary>
	/// Represents a PostgreSQL polygon.
	/// </summary>
	[System.Serializable]
	public struct PgSqlPolygon : INullable, IXmlSerializable
	{
		/// <summary>
		/// A null array is the null marker; an empty array is not null.
		/// </summary>
		private PgSqlPoint[] points;
		/// <summary>
		/// Initializes a new instance of the PgSqlPolygon structure.
		/// </summary>
		/// <param name="points">The array of PgSqlPoint structures that specifies the polygon position.</param>
		public PgSqlPolygon(PgSqlPoint[] points)
		{
			if (points != null)
			{
				// The array is cloned so that caller mutations do not change this value.
				this.points = (PgSqlPoint[])points.Clone();
			}
			else
			{
				this.points = null;
			}
		}
		
		/// <summary>
		/// Represents a collection of PgSqlPoint structures that build the polygon.
		/// </summary>
		public PgSqlPoint[] Points
		{
			get { return this.points; }
		}

		/// <summary>
		/// Gets a value indicating whether the PgSqlPolygon structure is null.
		/// </summary>
		public bool IsNull
		{
			get { return this.points == null; }
		}
		
		/// <summary>
		/// Represents a null value.
		/// </summary>
		public static PgSqlPolygon Null = new PgSqlPolygon(null);
		
		/// <summary>
		/// Indicates whether the specified instances are equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are equal; otherwise, false.</returns>
		public static bool operator == (PgSqlPolygon left, PgSqlPolygon right)
		{
			if (left.IsNull)
			{
				if (right.IsNull) return true;
				else return false;
			}
			else if (right.IsNull) return false;
			bool found = false;
			// Arrays of different lengths are unequal; otherwise, points are compared pairwise in
			// order.
			if (left.Points.Length == right.Points.Length)
			{
				found = true;
				for (int i=0; i<left.Points.Length; i++)
				{
					if (left.Points[i] != right.Points[i])
					{
						found = false;
						break;
					}
				}
			}
			return found;
		}
		
		/// <summary>
		/// Indicates whether the specified instances are not equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are not equal; otherwise, false.</returns>
		public static bool operator != (PgSqlPolygon left, PgSqlPolygon right)
		{
			if (left.IsNull)
			{
				if (right.IsNull) return false;
				else return true;
			}
			else if (right.IsNull) return true;
			bool found = true;
			if (left.Points.Length == right.Points.Length)
			{
				found = false;
				for (int i=0; i<left.Points.Length; i++)
				{
					if (left.Points[i] != right.Points[i])
					{
						found = true;
						break;
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Parses the specified string to the PgSqlPolygon structure.
		/// </summary>
		/// <param name="val">The string to parse.</param>
		/// <returns>The result of parsing the string.</returns>
		public static PgSqlPolygon Parse(string val)
		{
		  // Spaces are removed so that the step of 2 lines up with "),(".
		  val = val.Replace(" ","");
		  if (Devart.Common.Utils.IsEmpty(val) || val.ToLower().IndexOf("null") > -1)
		    return PgSqlPolygon.Null;

		  int ind = 1;
		  ArrayList al = new ArrayList();

		  // ParseAt leaves ind on each ')'. Adding 2 skips ",(" to the next point's '('.
		  for (; ind < val.Length; ind+=2)
		  {
		    PgSqlPoint point = PgSqlPoint.ParseAt(val, ref ind);
		    al.Add(point);
		  }
		  PgSqlPoint[] points = new PgSqlPoint[al.Count]; al.CopyTo(points);

		  return new PgSqlPolygon(points);
		}

		/// <summary>
		/// Converts the polygon to its string representation.
		/// </summary>
		/// <returns>The string representation of the PgSqlPolygon.</returns>
		public override string ToString()
		{
			if (this.IsNull) return string.Empty;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("(");
			for (int i=0; i<this.points.Length; i++)
			{
				// The threshold is 2, whereas the path type uses 1. A point's text always adds
				// more than one character, so the check still separates every point after the
				// first.
				if (sb.Length > 2) sb.Append(",");
				sb.Append(this.points[i].ToString());
			}
			sb.Append(")");
			return sb.ToString();
		}

		/// <summary>
		/// Returns the hashcode for this instance.
		/// </summary>
		/// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
		public override int GetHashCode()
		{
			if (this.IsNull) return 0;
			return PgSqlPoint.GetPointsHashCode(this.points);
		}

		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns>true if the specified object and this instance are equal; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj is PgSqlPolygon)
			{
				return ((PgSqlPolygon)obj == this);
			}
			else if (System.DBNull.Value.Equals(obj) && this.IsNull) return true;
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
				this.points = null;
			}
			else
			{
				PgSqlPolygon polygon = PgSqlPolygon.Parse(reader.ReadElementString());
				this.points = polygon.points;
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
