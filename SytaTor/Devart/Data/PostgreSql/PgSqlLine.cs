namespace Devart.Data.PostgreSql
{
  using System.Xml;
	using System.Xml.Serialization;
	using System.Data.SqlTypes;
	using System.Globalization;
	/// <summary>
	/// Represents a PostgreSQL line.
	/// </summary>
	[System.Serializable]
	public struct PgSqlLine : INullable, IXmlSerializable
	{
		private double a;
		private double b;
		private double c;
		/// <summary>
		/// Initializes a new instance of the PgSqlLine structure.
		/// </summary>
		/// <param name="a">Specifies the coefficient of x in the linear equation.</param>
		/// <param name="b">Specifies the coefficient of y in the linear equation.</param>
		/// <param name="c">Specifies the constant term of the linear equation.</param>
		public PgSqlLine(double a, double b, double c)
		{
			this.a = a;
			this.b = b;
			this.c = c;
		}
		
		/// <summary>
		/// Represents a value indicating the coefficient of x in the linear equation.
		/// </summary>
		public double CoefficientA
		{
			get { return this.a; }
		}

		/// <summary>
		/// Represents a value indicating the coefficient of y in the linear equation.
		/// </summary>
		public double CoefficientB
		{
			get { return this.b; }
		}

		/// <summary>
		/// Represents a value indicating the constant term of the linear equation.
		/// </summary>
		public double CoefficientC
		{
			get { return this.c; }
		}
		
		/// <summary>
		/// Gets a value indicating whether the PgSqlLine structure is null.
		/// </summary>
		public bool IsNull
		{
			// All three coefficients at zero is the null marker, so the line 0x+0y+0=0 cannot be
			// represented as a non-null value.
			get { return (a == 0 && b == 0 && c == 0); }
		}
		
		/// <summary>
		/// Represents a null value.
		/// </summary>
		public static PgSqlLine Null = new PgSqlLine(0, 0, 0);
		
		/// <summary>
		/// Indicates whether the specified instances are equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are equal; otherwise, false.</returns>
		public static bool operator == (PgSqlLine left, PgSqlLine right)
		{
			// Coefficients are compared exactly; proportional triples such as (1,1,1) and (2,2,2)
			// are not equal.
			if (left.a == right.a &&
				left.b == right.b &&
				left.c == right.c)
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
		public static bool operator != (PgSqlLine left, PgSqlLine right)
		{
			if (left.a != right.a ||
				left.b != right.b ||
				left.c != right.c)
			{
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Parses the specified string to the PgSqlLine structure.
		/// </summary>
		/// <param name="val">The string to parse.</param>
		/// <returns>The result of parsing the string.</returns>
		public static PgSqlLine Parse(string val)
		{
		  // A null check comes first here because Replace is called before the emptiness test.
		  if (val == null) 
		    return PgSqlLine.Null;

		  // Spaces and the surrounding braces are removed, so "{1, 2, 3}" becomes "1,2,3".
		  val = val.Replace(" ","").TrimStart(new char[] {'{'}).TrimEnd(new char[] {'}'});

		  if (Devart.Common.Utils.IsEmpty(val) || val.ToLower().IndexOf("null") > -1)
		    return PgSqlLine.Null;

		  // Exactly three comma-separated numbers are expected; fewer throw when the array is
		  // indexed.
		  string[] sa = val.Split(new char[] {','});
		  
		  return new PgSqlLine(
		    double.Parse(sa[0], NumberFormatInfo.InvariantInfo),
		    double.Parse(sa[1], NumberFormatInfo.InvariantInfo),
		    double.Parse(sa[2], NumberFormatInfo.InvariantInfo));
		}

		/// <summary>
		/// Converts the line to its string representation.
		/// </summary>
		/// <returns>The string representation of the PgSqlLine.</returns>
		public override string ToString()
		{
			if (this.IsNull) return string.Empty;

			NumberFormatInfo nfi = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			nfi.NumberDecimalSeparator = ".";
			
			// Braces are added outside the format string, because in a format string they would be
			// read as placeholders.
			return "{" + string.Format(nfi, "{0},{1},{2}", this.a, this.b, this.c) + "}";
		}

		/// <summary>
		/// Returns the hashcode for this instance.
		/// </summary>
		/// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
		public override int GetHashCode()
		{
			return this.a.GetHashCode() | this.a.GetHashCode() | this.c.GetHashCode();
		}

		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns>true if the specified object and this instance are equal; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj is PgSqlLine)
			{
				return ((PgSqlLine)obj == this);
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
				// Zeroing all coefficients is the null marker used by IsNull.
				this.a = 0;
				this.b = 0;
				this.c = 0;
			}
			else
			{
				PgSqlLine line = PgSqlLine.Parse(reader.ReadElementString());
				this.a = line.a;
				this.b = line.b;
				this.c = line.c;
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
