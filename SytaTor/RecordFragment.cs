/// <summary>
/// Holds one payload together with its content type.
/// </summary>
internal struct RecordFragment
{
    public LogLevel contentType;
    public byte[] payload;
    public RecordFragment(LogLevel contentType, byte[] payload)
    {
        this.contentType = contentType;
        this.payload = payload;
    }
}
