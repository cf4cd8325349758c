/*
 * Holds large-object editor data for bit-array values, storing each incoming BitArray in its
 * string form so the base holder keeps only text, while other values pass through unchanged.
 */
using System.Collections;
using System;
using Devart.SytaTor;
using Devart.SytaTor.Utils;

namespace BitArrayLobData
{
    internal class BitArrayLob : Lob
    {
      private Type _originalType;

      public BitArrayLob(Type origType) : base(origType.Equals(typeof(BitArray)))
      {
        _originalType = origType;
      }

      protected override void SetValue(object value)
      {
        if (value is BitArray)
          base.SetValue(ToStringConverter.ConvertBitArrayToString((BitArray)value));
        else
          base.SetValue(value);
      }
    }
}
