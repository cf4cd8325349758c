/// <summary>
/// Pairs a major and minor version byte and renders them as a dotted string such as "3.1" or as one
/// decimal number.
/// </summary>
internal struct TlsProtocolVersion
{
    public byte major;
    public byte minor;

    public TlsProtocolVersion(byte major, byte minor)
    {
        this.major = major;
        this.minor = minor;
    }

    /// <summary>
    /// For example, 3.1 gives 31.
    /// </summary>
    public int ToNumber()
    {
        return major * 10 + minor;
    }

    public override string ToString()
    {
        return major.ToString() + "." + minor.ToString();
    }
}
