/*
 * Parses a block of TLS extensions and models the renegotiation-info extension. ParseExtensions
 * walks the entries one by one; each has a two-byte big-endian type, a two-byte big-endian length
 * and that many data bytes. Only renegotiation-info entries are kept and all others are skipped.
 * RenegotiationInfoExtension holds the verify data, writes it back in the same layout, and
 * compares it with expected client and server values.
 */
using System;
using System.Collections.Generic;

internal abstract class TlsExtension
{
    public ControlCode extensionType;

    public abstract int Length { get; }

    public abstract void WriteTo(byte[] data, int offset);

    protected TlsExtension(ControlCode type)
    {
        extensionType = type;
    }

    public static List<TlsExtension> ParseExtensions(byte[] data, int offset, int count)
    {
        List<TlsExtension> extensions = new List<TlsExtension>();
        int endOfExtensions = count + offset;

        if (offset < 0 || count < 0 || endOfExtensions > data.Length)
            throw new TlsAlertException(ErrorCode.Forty, "Invalid extensions length.");

        while (offset < endOfExtensions)
        {
            if (endOfExtensions - offset < 4)
                throw new TlsAlertException(ErrorCode.Forty, "Invalid extensions length.");

            // The left operand is read before ++offset, so data[offset] is the high byte. Once the
            // length has been read, offset points at its last byte, not at the first data byte.
            int typeCode = (data[offset] << 8) + data[++offset];

            int extLength = data[++offset] << 8;
            extLength += data[++offset];

            // Data begins at offset + 1, so endOfExtensions - offset - 1 bytes remain, and empty
            // extensions are rejected. Example: ff 01 00 01 00 at offset 0 with count 5 gives type
            // 0xff01 and length 1, with offset at 3. The check passes because 1 is not above 1,
            // and the single data byte at offset 4 is parsed.
            if (extLength < 1 || extLength > endOfExtensions - offset - 1)
                throw new TlsAlertException(ErrorCode.Forty, string.Format("Invalid '{0}' extension.", typeCode));

            if (typeCode == 0xff01) // TLS Renegotiation Indication Extension (RFC 5746)
            {
                ++offset;
                TlsExtension renegoExt = RenegotiationInfoExtension.ParseExtensions(data, offset, extLength);
                extensions.Add(renegoExt);
                offset += extLength;
            }
            else
            {
                // The +1 steps past the length byte still under offset, then the data is skipped.
                offset += extLength + 1;
            }
        }

        return extensions;
    }

}

internal class RenegotiationInfoExtension : TlsExtension
{
    private byte[] verifyData;

    public RenegotiationInfoExtension(byte[] data)
        : base(ControlCode.Special)
    {
        verifyData = data;
    }

    public bool IsEmpty
    {
        get { return verifyData.Length == 0; }
    }

    /// <summary>
    /// Two type bytes, two length bytes, one verify-data length byte, then the data.
    /// </summary>
    public override int Length
    {
        get { return 5 + verifyData.Length; }
    }

    /// <summary>
    /// Fills exactly Length bytes from offset. The inner length is a single byte, so
    /// verifyData.Length fits only up to 255.
    /// </summary>
    public override void WriteTo(byte[] data, int offset)
    {
        data[offset] = 0xff;
        data[++offset] = 0x01;

        int extLength = verifyData.Length + 1;

        data[++offset] = (byte)(extLength >> 8);
        data[++offset] = (byte)extLength;

        data[++offset] = (byte)verifyData.Length;

        Array.Copy(verifyData, 0, data, ++offset, verifyData.Length);
    }

    /// <summary>
    /// True only when verifyData is the client bytes immediately followed by the server bytes.
    /// </summary>
    public bool Matches(byte[] clientVerifyData, byte[] serverVerifyData)
    {
        if (verifyData.Length != clientVerifyData.Length + serverVerifyData.Length)
            return false;

        for (int i = 0; i < clientVerifyData.Length; ++i)
        {
            if (verifyData[i] != clientVerifyData[i])
                return false;
        }

        for (int i = 0; i < serverVerifyData.Length; ++i)
        {
            if (verifyData[clientVerifyData.Length + i] != serverVerifyData[i])
                return false;
        }

        return true;
    }

    /// <summary>
    /// The first data byte must equal length - 1, and the bytes after it become the verify data; a
    /// lone zero byte yields an IsEmpty extension.
    /// </summary>
    public static new RenegotiationInfoExtension ParseExtensions(byte[] data, int offset, int length)
    {
        if (data[offset] != length - 1)
            throw new TlsAlertException(ErrorCode.Forty, "Invalid RenegotiationInfo extension");

        byte[] serverVerifyData = new byte[length - 1];
        Buffer.BlockCopy(data, ++offset, serverVerifyData, 0, serverVerifyData.Length);
        return new RenegotiationInfoExtension(serverVerifyData);
    }
}
