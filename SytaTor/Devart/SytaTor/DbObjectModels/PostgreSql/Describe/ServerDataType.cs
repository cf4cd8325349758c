/*
 * Parses a type name as formatted by the server into a base name, up to two numeric modifiers, and
 * an array flag. The constructor parses once, and a string the pattern cannot match throws
 * ApplicationException. The parameterless constructor leaves the name and modifiers null.
 * DigitsAsList caches the non-empty modifiers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;


namespace Devart.SytaTor.DbObjectModels.PostgreSql.Describe
{
	public class ServerDataType
	{
		/// <summary>
		/// Example: "timestamp(3) with time zone" gives typeName "timestamp", firstDigit "3" and
		/// typeName2 "with time zone"; "numeric(10,2)[]" gives firstDigit 10, secondDigit 2 and a
		/// successful isArray group.
		/// </summary>
		private static Regex nameRegex =
		  new Regex(@"(?<typeName>[^\(\[]+)(\((?<firstDigit>\d+)\D*(?<secondDigit>\d*)\))*(?<typeName2>[^\(\[]+)*(?<isArray>\[\])*");

		private List<string> digitsAsList = null;
		private IList<string> typeName;
		private string firstDigit;
		private string secondDigit;
		private bool isArray;
		/// <summary>
		/// Defaults to 'b'; only 'e' makes IsEnum true.
		/// </summary>
		private char typeType = 'b';

		public ServerDataType()
		{
		}

		public ServerDataType(string formatTypeText)
			: this(formatTypeText, 'b')
		{
		}

		public ServerDataType(string formatTypeText, char typeType)
		{
			this.typeType = typeType;

			Initialize(formatTypeText);
		}

		public IList<string> TypeName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return typeName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				typeName = value;
			}
		}

		public string FirstDigit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return firstDigit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				firstDigit = value;
			}
		}

		public string SecondDigit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return secondDigit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				secondDigit = value;
			}
		}

		public bool IsArray
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isArray;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				isArray = value;
			}
		}

		public bool IsEnum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return typeType == 'e';
			}
		}

		public List<string> DigitsAsList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (digitsAsList == null)
				{
					// Built on first read, leaving out empty modifiers, so "numeric(10,2)" yields
					// ["10","2"] and "text" yields an empty list.
					digitsAsList = new List<string>();

					if (!string.IsNullOrEmpty(FirstDigit))
					{
						digitsAsList.Add(FirstDigit);
					}
					if (!string.IsNullOrEmpty(SecondDigit))
					{
						digitsAsList.Add(SecondDigit);
					}
				}
				return digitsAsList;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize(string name)
		{
			Match m = nameRegex.Match(name);
			if (!m.Success)
			{
				throw new ApplicationException("Can't parse server datatype: " + name);
			}

			string typeName = m.Groups["typeName"].Value.Trim();
			string typeName2 = m.Groups["typeName2"].Value.Trim();
			TypeName = new List<string>();
			// Text after the parentheses is joined to the base name with one space, so TypeName
			// holds one entry such as "timestamp with time zone".
			TypeName.Add(string.IsNullOrEmpty(typeName2) ? typeName : string.Format("{0} {1}", typeName, typeName2));
			// Cleared so the cached list is rebuilt from the new modifiers.
			digitsAsList = null;
			FirstDigit = m.Groups["firstDigit"].Value;
			SecondDigit = m.Groups["secondDigit"].Value;
			IsArray = m.Groups["isArray"].Success;
		}
	}
}
