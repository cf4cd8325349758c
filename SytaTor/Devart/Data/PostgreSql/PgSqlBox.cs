namespace Devart.Data.PostgreSql
{
  using System.Xml;
	using System.Xml.Serialization;
	using System.Data.SqlTypes;
	using System.Globalization;
	
	/// <summary>
	/// Represents a PostgreSQL box data type.
	/// </summary>
	[System.Serializable]
	public struct PgSqlBox : INullable, IXmlSerializable
	{
		private PgSqlPoint upperRight;
		private PgSqlPoint lowerLeft;
		/// <summary>
		/// Initializes a new instance of the PgSqlBox structure.
		/// </summary>
		/// <param name="lowerLeft">The lower left point.</param>
		/// <param name="upperRight">The upper right point.</param>
		public PgSqlBox(PgSqlPoint lowerLeft, PgSqlPoint upperRight)
		{
			// If either corner is null, both corners are stored unchanged and no reordering
			// happens, so the box reports IsNull.
			if (lowerLeft.IsNull || upperRight.IsNull)
			{
				this.lowerLeft = lowerLeft;
				this.upperRight = upperRight;
				return;
			}
			double x1 = lowerLeft.X;
			double x2 = upperRight.X;
			double y1 = lowerLeft.Y;
			double y2 = upperRight.Y;
			// Delegates to the coordinate constructor so both construction paths apply the same
			// coordinate ordering.
			this = new PgSqlBox(x1, y1, x2, y2);
		}
		
		/// <summary>
		/// Initializes a new instance of the PgSqlBox structure.
		/// </summary>
		/// <param name="x1">The x coordinate of the first (lower left) point.</param>
		/// <param name="y1">The y coordinate of the first (lower left) point.</param>
		/// <param name="x2">The x coordinate of the second (upper right) point.</param>
		/// <param name="y2">The y coordinate of the second (upper right) point.</param>
		public PgSqlBox(double x1, double y1, double x2, double y2)
		{
			// Swaps the x values so that x1 >= x2 when stored; for example, x1 = 1 and x2 = 5
			// become x1 = 5 and x2 = 1.
			if (x1 < x2)
			{
				double tmp = x1;
				x1 = x2;
				x2 = tmp;
			}
			// Applies the same ordering to y, so equal boxes compare equal whichever corner order
			// the caller used.
			if (y1 < y2)
			{
				double tmp = y1;
				y1 = y2;
				y2 = tmp;
			}
			this.lowerLeft = new PgSqlPoint(x2, y2);
			this.upperRight = new PgSqlPoint(x1, y1);
		}
		
		/// <summary>
		/// Represents a value indicating the upper right point of the box.
		/// </summary>
		public PgSqlPoint UpperRight
		{
			get { return this.upperRight; }
		}
		
		/// <summary>
		/// Represents a value indicating the lower left point of the box.
		/// </summary>
		public PgSqlPoint LowerLeft
		{
			get { return this.lowerLeft; }
		}
		
		/// <summary>
		/// Gets a value indicating whether the PgSqlBox structure is null.
		/// </summary>
		public bool IsNull
		{
			// The box is null if either corner is null, so a partly null box is treated as a null
			// value.
			get { return this.lowerLeft.IsNull || this.upperRight.IsNull; }
		}
		
		/// <summary>
		/// Represents a null value.
		/// </summary>
		public static PgSqlBox Null = new PgSqlBox(PgSqlPoint.Null, PgSqlPoint.Null);
		
		/// <summary>
		/// Indicates whether the specified instances are equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>true if the specified instances are equal; otherwise, false.</returns>
		public static bool operator == (PgSqlBox left, PgSqlBox right)
		{
			// Two null boxes compare equal, and a null box never equals a non-null box.
			if (left.IsNull)
			{
				if (right.IsNull) return true;
				else return false;
			}
			else if (right.IsNull) return false;
			if (left.UpperRight == right.UpperRight &&
				left.LowerLeft == right.LowerLeft)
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
		public static bool operator != (PgSqlBox left, PgSqlBox right)
		{
			if (left.IsNull)
			{
				if (right.IsNull) return false;
				else return true;
			}
			else if (right.IsNull) return true;
			if (left.UpperRight != right.UpperRight ||
				left.LowerLeft != right.LowerLeft)
			{
				return true;
			}
			else return false;
		}
		
		/// <summary>
		/// Parses the specified string to the PgSqlBox structure.
		/// </summary>
		/// <param name="val">The string to parse.</param>
		/// <returns>The result of parsing the string.</returns>
		public static PgSqlBox Parse(string val)
		{
		  // Any input that contains "null", in any letter case, yields Null, even when it also
		  // holds numbers.
		  if (Devart.Common.Utils.IsEmpty(val) || val.ToLower().IndexOf("null") > -1)
		    return PgSqlBox.Null;

		  // Expects exactly four numbers. Fewer numbers leave the remaining slots at 0, and more
		  // than four overflow the array.
		  double[] arr = new double[4];
		  int curpos = 0;
		  int index = 0;
		  for (int i = 0; i < val.Length; i++)
		  {
		    switch (val[i])
		    {
		      // Each bracket or comma ends a token. The text since the previous delimiter is
		      // parsed as a number only when it is non-empty. For "(1,2),(3,4)" this yields 1, 2,
		      // 3, 4.
		      case '(':
		      case ')':
		      case ',':
		        // Adjacent delimiters such as ")," or "((" produce no number.
		        if (i-curpos > 1)
		        {
		          string s = val.Substring(curpos+1, i-curpos-1);
		          // Parses with invariant culture to match the server's '.' decimal separator.
		          arr[index] = double.Parse(s, NumberFormatInfo.InvariantInfo);
		          index++;
		        }
		        curpos = i;
		        break;
		    }
		  }

		  return new PgSqlBox(arr[0], arr[1], arr[2], arr[3]);
		}

		/// <summary>
		/// Converts the box to its string representation.
		/// </summary>
		/// <returns>The string representation of the PgSqlBox.</returns>
		public override string ToString()
		{
			if (this.IsNull) return string.Empty;
			// Each point formats itself, giving text such as "(5,6),(1,2)" that Parse accepts
			// back.
			return string.Format("{0},{1}", this.upperRight, this.lowerLeft);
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
			if (obj is PgSqlBox)
			{
				return ((PgSqlBox)obj == this);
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
			// The null marker is handled before reading element text, so Parse is never given it.
			if (PgSqlUtils.ReadNullValueFromXml(reader))
			{
				this.upperRight = PgSqlPoint.Null;
				this.lowerLeft = PgSqlPoint.Null;
			}
			else
			{
				// Reuses Parse, which also reorders the corners.
				PgSqlBox box = PgSqlBox.Parse(reader.ReadElementString());
				this.upperRight = box.upperRight;
				this.lowerLeft = box.lowerLeft;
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
