/// <summary>
/// Outcome of processing inbound bytes. TlsStream sends payload back out, passes leadingPayload to
/// the reader, and uses contentType to decide what happens next.
/// </summary>
internal struct ReadResult
{
    public LogLevel contentType;
    public byte[] payload;
    public byte[] leadingPayload;
    public ReadResult(LogLevel contentType, byte[] payload, byte[] leadingPayload)
    {
        this.contentType = contentType;
        this.payload = payload;
        this.leadingPayload = leadingPayload;
    }
}
