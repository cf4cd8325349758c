/*
 * FIFO byte buffer kept as a queue of fixed-size chunks, so unread data never moves. Write fills
 * the tail chunk (writeChunk/writePosition) and Read drains the head chunk
 * (readChunk/readPosition); both start on one shared chunk. As soon as the tail chunk fills it is
 * replaced by a fresh one, so writePosition always stays below chunkSize.
 */
using System;
using System.Collections;

internal class ChunkedBuffer
{
    private Queue chunks;
    private byte[] readChunk;
    private byte[] writeChunk;

    private int readPosition;
    private int writePosition;
    private int chunkSize;

    public ChunkedBuffer(int capacity, int chunkSize)
    {
        chunks = new Queue(capacity);
        writeChunk = new byte[chunkSize];
        readChunk = writeChunk;
        chunks.Enqueue(writeChunk);
        this.chunkSize = chunkSize;
    }

    public void Read(byte[] buffer, int offset, int count)
    {
        while (count > 0)
        {
            int length;
            // With a single chunk, readable data ends at writePosition; otherwise the head chunk
            // is full and can be read to its end.
            if (chunks.Count == 1)
            {
                length = Math.Min(writePosition - readPosition, count);
            }
            else
            {
                length = Math.Min(chunkSize - readPosition, count);
            }

            Buffer.BlockCopy(readChunk, readPosition, buffer, offset, length);

            readPosition += length;
            offset += length;
            count -= length;

            // The tail chunk is never full, so after a full head is dropped at least one chunk
            // remains to become the new head.
            if (readPosition >= chunkSize)
            {
                chunks.Dequeue();
                readPosition = 0;
                readChunk = (byte[])chunks.Peek();
                if (readChunk == null)
                    throw new ArgumentException("There is not enough data to read.");
            }
        }
    }

    public void Write(byte[] buffer, int offset, int count)
    {
        while (count > 0)
        {
            int length = Math.Min(chunkSize - writePosition, count);
            Buffer.BlockCopy(buffer, offset, writeChunk, writePosition, length);
            writePosition += length;
            // A new tail chunk is added the moment the current one fills, even when no bytes
            // remain to write.
            if (writePosition >= chunkSize)
            {
                writeChunk = new byte[chunkSize];
                chunks.Enqueue(writeChunk);
                writePosition = 0;
            }

            offset += length;
            count -= length;
        }
    }

    public int Available
    {
        get
        {
            // Every chunk except the tail is full: chunkSize 4, three chunks, writePosition 1 and
            // readPosition 2 give 2*4 + 1 - 2 = 7.
            if (chunks.Count != 0)
                return (chunks.Count - 1) * chunkSize + writePosition - readPosition;
            return 0;
        }
    }

    public byte PeekByte(int i)
    {
        // Looks i bytes past the read position, reaching at most into the second chunk in the
        // queue.
        if ((readPosition + i) < chunkSize)
            return readChunk[readPosition + i];
        return ((byte[])(chunks.ToArray().GetValue(1)))[i - (chunkSize - readPosition)];
    }
}
