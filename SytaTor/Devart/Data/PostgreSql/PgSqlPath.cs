namespace Devart.Data.PostgreSql
{
  using System.Xml;
	using System.Xml.Serialization;
	using System.Data.SqlTypes;
	using System.Collections;

	/// <summary>
	/// Represents a PostgreSQL data type which value is a path.
	/// </summary>
	[System.Serializable]
	public struct PgSqlPath : INullable, IXmlSerializable
	{
		/// <summary>
		/// A null array is the null marker; an empty array is a non-null path.
		/// </summary>
		private PgSqlPoint[] points;
		private bool isClosedPath;
		/// <summary>
		/// Initializes a new instance of the PgSqlPath structure.
		/// </summary>
		/// <param name="isClosedPath">true if the path is closed; false if the path is open.</param>
		/// <param name="points">Represents an array of PgSqlPoint structures that build the path.</param>
		public PgSqlPath(bool isClosedPath, PgSqlPoint[] points)
		{
			this.isClosedPath = isClosedPath;
			if (points != null)
			{
				// The array is cloned so that later changes to the caller's array do not alter
				// this value.
				this.points = (PgSqlPoint[])points.Clone();
			}
			else
			{
				this.points = null;
			}
		}
		
		/// <summary>
		/// Represents a collection of PgSqlPoint structures that build the path.
		/// </summary>
		public PgSqlPoint[] Points
		{
			get { return this.points; }
		}
		
		/// <summary>
		/// Represents a value indicating whether the path is closed or open.
		/// </summary>
		public bool IsClosedPath
		{
			get { return this.isClosedPath; }
		}
		
		/// <summary>
		/// Returns a value indicating whether the PgSqlPath structure is null.
		/// </summary>
		public bool IsNull
		{
			get { return this.points == null; }
		}

		/// <summary>
		/// Represents the null value.
		/// </summary>
		public static PgSqlPath Null = new PgSqlPath(false, null);

		/// <summary>
		/// Indicates whether the specified instances are equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are equal; otherwise, false.</returns>
		public static bool operator == (PgSqlPath left, PgSqlPath right)
		{
			if (left.IsNull)
			{
				if (right.IsNull) return true;
				else return false;
			}
			else if (right.IsNull) return false;
			// Only points are compared; IsClosedPath is not part of equality.
			bool found = false;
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
		public static bool operator != (PgSqlPath left, PgSqlPath right)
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
		/// Parses the specified string to the PgSqlPath structure.
		/// </summary>
		/// <param name="val">The string to parse.</param>
		/// <returns>The result of parsing the string.</returns>
		public static PgSqlPath Parse(string val)
		{
		  // Spaces are stripped so that the step of 2 between points matches "),(".
		  val = val.Replace(" ","");
		  if (Devart.Common.Utils.IsEmpty(val) || val.ToLower().IndexOf("null") > -1)
		    return PgSqlPath.Null;

		  int ind = 1;
		  ArrayList al = new ArrayList();

		  // Each ParseAt leaves ind on a ')'. Adding 2 skips ",(" to the next point. When the
		  // closing bracket is reached, ind passes the end and the loop stops.
		  for (; ind < val.Length; ind+=2)
		  {
		    PgSqlPoint point = PgSqlPoint.ParseAt(val, ref ind);
		    al.Add(point);
		  }
		  // Empty brackets such as "[]" would fail earlier, because ParseAt finds no ')'.
		  PgSqlPoint[] points = new PgSqlPoint[al.Count]; al.CopyTo(points);
		  // Parentheses mark a closed path and square brackets an open one.
		  bool isClosedPath = val[0] == '(';

		  return new PgSqlPath(isClosedPath, points);
		}

		/// <summary>
		/// Converts the path to its string representation.
		/// </summary>
		/// <returns>The string representation of the PgSqlPath.</returns>
		public override string ToString()
		{
			if (this.IsNull) return string.Empty;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Parentheses mark a closed path and square brackets an open one.
			sb.Append(this.isClosedPath ? "(" : "[");
			for (int i=0; i<this.points.Length; i++)
			{
				// The length check skips the comma before the first point, since only the opening
				// bracket has been written at that time.
				if (sb.Length > 1) sb.Append(",");
				sb.Append(this.points[i].ToString());
			}
			sb.Append(this.isClosedPath ? ")" : "]");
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
			if (obj is PgSqlPath)
			{
				return ((PgSqlPath)obj == this);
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
				this.points = null;
				this.isClosedPath = false;
			}
			else
			{
				PgSqlPath path = PgSqlPath.Parse(reader.ReadElementString());
				this.points = path.points;
				this.isClosedPath = path.isClosedPath;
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
