/// <summary>
/// Describes one read or write: the buffer range, the bytes transferred so far, the async result to
/// complete and the mode. originalCount keeps the first length given after a wrapped write replaces
/// count.
/// </summary>
internal class WriteRequest
{
    public byte[] buffer;
    public int offset;
    public int count;
    public int transferred;
    public int originalCount;
    public y5 asyncResult;
    public ConnectionState mode;
    public WriteRequest(byte[] buffer, int offset, int length, y5 asyncResult, ConnectionState mode)
    {
        this.buffer = buffer;
        this.offset = offset;
        this.count = length;
        this.asyncResult = asyncResult;
        this.transferred = 0;
        this.mode = mode;
        this.originalCount = length;
    }
}
