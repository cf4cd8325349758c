using System;

namespace Devart.Shell.Common
{
	/// <summary>
	/// A set of flags held as the bits of one number. Two sets are equal when they hold the same
	/// bits, so a set can key a dictionary; a set converts to its number, so (a &amp; b) != 0 asks
	/// whether the sets share a flag.
	/// </summary>
	public class BitSet : IEquatable<BitSet>
	{
		readonly long bits;

		public BitSet(long bits)
		{
			this.bits = bits;
		}

		public long Bits
		{
			get { return bits; }
		}

		/// <summary>
		/// True when every flag of other is in this set; an empty other is in no set.
		/// </summary>
		public bool Contains(BitSet other)
		{
			return !ReferenceEquals(other, null) && other.bits != 0 && (bits & other.bits) == other.bits;
		}

		public bool Equals(BitSet other)
		{
			return !ReferenceEquals(other, null) && other.bits == bits;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as BitSet);
		}

		public override int GetHashCode()
		{
			return bits.GetHashCode();
		}

		public static bool operator ==(BitSet a, BitSet b)
		{
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		}

		public static bool operator !=(BitSet a, BitSet b)
		{
			return !(a == b);
		}

		public static implicit operator long(BitSet set)
		{
			return ReferenceEquals(set, null) ? 0 : set.bits;
		}
	}
}
