/*
 * Helpers for reading and writing 32- and 64-bit unsigned integers in either byte order, comparing
 * and XOR-ing byte ranges, resizing arrays and drawing cryptographic random bytes. SecureRandom
 * builds integers and doubles from the same random source. The offset-based helpers do no bounds
 * checks of their own; arrays that are too short make the element access throw.
 */
using System;
using System.Security.Cryptography;

internal sealed class ByteUtils
{
    /// <summary>
    /// Lowest address is least significant: bytes 01 02 03 04 give 0x04030201.
    /// </summary>
    public static uint ReadUInt32LittleEndian(byte[] x, int offset)
    {
        return x[offset] | ((uint)x[offset + 1]) << 8 | ((uint)x[offset + 2] << 16) | ((uint)x[offset + 3] << 24);
    }

    public static void WriteUInt32LittleEndian(uint s, byte[] result, int offset)
    {
        result[offset] = (byte)(s & 0xff);
        result[offset + 1] = (byte)((s >> 8) & 0xff);
        result[offset + 2] = (byte)((s >> 16) & 0xff);
        result[offset + 3] = (byte)((s >> 24) & 0xff);
    }

    /// <summary>
    /// Most significant byte first: bytes 01 02 03 04 give 0x01020304.
    /// </summary>
    public static uint ReadUInt32BigEndian(byte[] x, int offset)
    {
        return (uint)x[offset] << 24 | ((uint)x[offset + 1]) << 16 | ((uint)x[offset + 2] << 8) | (uint)x[offset + 3];
    }

    public static void WriteUInt32BigEndian(uint s, byte[] result, int offset)
    {
        result[offset] = (byte)((s >> 24) & 0xff);
        result[offset + 1] = (byte)((s >> 16) & 0xff);
        result[offset + 2] = (byte)((s >> 8) & 0xff);
        result[offset + 3] = (byte)(s & 0xff);
    }

    /// <summary>
    /// Always starts at index 0, with no offset parameter, so x needs at least eight bytes.
    /// </summary>
    public static ulong ReadUInt64BigEndian(byte[] x)
    {
        return ((ulong)x[0] << 56) | ((ulong)x[1] << 48)
            | ((ulong)x[2] << 40) | ((ulong)x[3] << 32)
            | ((ulong)x[4] << 24) | ((ulong)x[5] << 16)
            | ((ulong)x[6] << 8) | (ulong)x[7];
    }

    /// <summary>
    /// XORs count bytes of by1 into by2 in place, advancing both offsets; a count of zero or less
    /// changes nothing.
    /// </summary>
    public static void XorInto(byte[] by1, int offset1, int count, byte[] by2, int offset2)
    {
        for (; count > 0; count--)
        {
            by2[offset2++] ^= by1[offset1++];
        }
    }

    /// <summary>
    /// At the first differing byte the result is by2 minus by1, so it is positive when by2 holds
    /// the larger byte: 3 against 5 gives 2.
    /// </summary>
    public static int CompareRange(byte[] by1, int offset1, byte[] by2, int offset2, int length)
    {
        for (int i = 0; i < length; ++i)
        {
            if (by1[offset1 + i] != by2[offset2 + i])
            {
                return by2[offset2 + i] - by1[offset1 + i];
            }
        }
        return 0;
    }


    /// <summary>
    /// Unequal lengths decide the result alone, again as by2 minus by1, before any byte is
    /// compared.
    /// </summary>
    public static int Compare(byte[] by1, byte[] by2)
    {
        if (by1.Length != by2.Length)
            return by2.Length - by1.Length;

        return CompareRange(by1, 0, by2, 0, by1.Length);
    }

    /// <summary>
    /// Returns zero if every byte in the range equals by, otherwise by minus the first differing
    /// byte.
    /// </summary>
    public static int CompareToFill(byte[] buff, int offset, int length, byte by)
    {
        for (int i = offset + length, j = offset; j < i; ++j)
        {
            if (buff[j] != by)
                return by - buff[j];
        }
        return 0;
    }

    /// <summary>
    /// Growing pads the copy with zeros; shrinking drops the tail.
    /// </summary>
    public static byte[] Resize(byte[] buff, int length)
    {
        byte[] result = new byte[length];
        Buffer.BlockCopy(buff, 0, result, 0, Math.Min(buff.Length, result.Length));
        return result;
    }

    public static byte[] RandomBytes(int n)
    {
        byte[] toReturn = new byte[n];
        new RNGCryptoServiceProvider().GetBytes(toReturn);
        return toReturn;
    }

    /// <summary>
    /// Each element uses the WriteUInt32BigEndian layout in turn: {0x01020304, 0x0A} becomes 01 02
    /// 03 04 00 00 00 0A.
    /// </summary>
    public static byte[] UIntsToBytesBigEndian(uint[] input)
    {
        int len = input.Length;
        byte[] result = new byte[len * 4];
        int temp = 0;
        for (int i = 0; i < len; ++i)
        {
            uint value = input[i];
            result[temp + 3] = (byte)((value));
            result[temp + 2] = (byte)((value) >> 8);
            result[temp + 1] = (byte)((value) >> 16);
            result[temp] = (byte)((value) >> 24);
            temp += 4;
        }

        return result;
    }

    public static string ToAsciiString(byte[] input)
    {
        return System.Text.Encoding.ASCII.GetString(input, 0, input.Length);
    }

    public ByteUtils()
    {
    }
}


/// <summary>
/// Every call that draws a 32-bit value refills the same four-byte buffer from
/// RNGCryptoServiceProvider.
/// </summary>
internal sealed class SecureRandom
{
    private RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
    private byte[] bytes = new byte[4];

    public SecureRandom()
    { }

    public int NextNonNegativeInt()
    {
        this.rng.GetBytes(this.bytes);
        return BitConverter.ToInt32(bytes, 0) & Int32.MaxValue;
    }

    public int NextInt(int maxValue)
    {
        if (maxValue < 0)
        {
            throw new ArgumentOutOfRangeException("maxValue");
        }
        return NextIntInRange(0, maxValue);
    }

    /// <summary>
    /// The upper bound is exclusive: results lie in [minValue, maxValue), and equal bounds return
    /// minValue without drawing.
    /// </summary>
    public int NextIntInRange(int minValue, int maxValue)
    {
        if (minValue > maxValue)
        {
            throw new ArgumentOutOfRangeException("minValue");
        }
        if (minValue == maxValue)
        {
            return minValue;
        }
        long range = maxValue - minValue;
        uint value;
        long limit;
        long remainder;
        // Rejection sampling keeps value % range uniform by drawing again whenever a sample is at
        // or above the largest multiple of range below 2^32. For range 3, 2^32 % 3 is 1, so only
        // 4294967295 is rejected.
        do
        {
            this.rng.GetBytes(this.bytes);
            value = BitConverter.ToUInt32(bytes, 0);
            limit = 0x100000000L;
            remainder = limit % range;
        }
        while (value >= (limit - remainder));
        return (int)(minValue + (value % range));
    }

    /// <summary>
    /// Dividing by 2^32 gives a result in [0, 1).
    /// </summary>
    public double NextDouble()
    {
        this.rng.GetBytes(this.bytes);
        return (((double)BitConverter.ToUInt32(bytes, 0)) / 4294967296.0);
    }

    public void NextBytes(byte[] buffer)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException("buffer");
        }
        this.rng.GetBytes(buffer);
    }

}
