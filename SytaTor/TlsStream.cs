/*
 * Runs a TLS session over a base stream using callback-driven asynchronous reads and writes. A
 * read loop keeps one delegate read outstanding. Each completion passes raw bytes to the handshake
 * provider until it yields a record layer, and to that layer afterwards; decoded application data
 * is added to the pool, where BeginRead and EndRead collect it. Writes go through one queue with
 * one write in flight: protocol bytes jump to the front and go out raw, while caller data waits
 * for the record layer and is wrapped by it. State is guarded by lock(this), and failure and
 * shutdown end in OnError.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Threading;

internal class TlsStream : IDisposable
{
    private const int BufferSize = 16384;

    private ExecutionContext context;
    private abx connection;
    private abz baseStream;
    private zl recordLayer;
    private zg provider;
    private ArrayList pendingWrites;
    /// <summary>
    /// Completed or failed requests that have an async result, kept until EndWrite or
    /// OnCloseCompleted removes them.
    /// </summary>
    private ArrayList writtenRequests;

    private WriteRequest currentlyWriting;

    /// <summary>
    /// The single outstanding read; a WriteRequest is reused to track its target range and
    /// progress.
    /// </summary>
    private WriteRequest currentlyReading;

    private y5 closeRequest;

    private bool disposed;
    private bool busy;

    /// <summary>
    /// Set when a Verbose record arrives with a payload. It stops the read loop and refuses new
    /// writes, and the stream closes once the queued protocol bytes are sent.
    /// </summary>
    private bool shutdowned;
    private byte[] buffer;

    private aar pool;
    /// <summary>
    /// First recorded error; the next BeginRead or BeginWrite throws it once.
    /// </summary>
    private Exception exception;

    private ManualResetEvent setupCompleteReady;
    private bool readAllData;

    /// <summary>
    /// Created only when the base stream is not an aby. Write completion and OnError set it to wake
    /// the polling loop in ReadFromStream.
    /// </summary>
    private AutoResetEvent socketReady;

    private ReadCallback readCallback;
    private WriteCallback writeCallback;
    private object exceptionLock = new object();

    public TlsStream(ExecutionContext context, abx connection, zb settings)
    {
        pool = new aar(10, 65536);
        pendingWrites = new ArrayList(2);
        writtenRequests = new ArrayList(2);
        buffer = new byte[BufferSize];
        provider = new zg(this, settings);
        this.context = context;
        this.connection = connection;
        baseStream = connection.p();
        disposed = false;
        currentlyWriting = null;
        currentlyReading = null;
        readCallback += new ReadCallback(ReadFromStream);
        writeCallback += new WriteCallback(WriteToStream);
        if (!IsReadAsync(baseStream))
            socketReady = new AutoResetEvent(false);

        // The provider's first handshake bytes are queued before the read loop starts, so they are
        // sent first.
        byte[] hello = provider.a();
        EnqueueWrite(hello, 0, hello.Length, null, ConnectionState.Open);
        try
        {
            readCallback.BeginInvoke(buffer, 0, BufferSize, new AsyncCallback(OnReadCompleted), null);
        }
        catch (Exception e)
        {
            OnError(e);
        }
    }

    /// <summary>
    /// If the base stream is not an aby, a zero-byte read is retried after waits of 20, 40, 80 ms
    /// and so on. Each wait ends early when socketReady is set, and retries stop once data arrives
    /// or the stream is disposed or shut down. An exception goes to OnError and zero is returned,
    /// which OnReadCompleted treats as end of input.
    /// </summary>
    private int ReadFromStream(byte[] data, int offset, int count)
    {
        int i = 0;
        try
        {
            i = baseStream.n(data, offset, count);
            if (i == 0 && !IsAsync())
            {
                int pause = 20;
                do
                {
                    socketReady.WaitOne(pause, false);
                    i = baseStream.n(data, offset, count);
                    pause *= 2;
                }
                while (i == 0 && !disposed && !shutdowned);
            }
        }
        catch (Exception e)
        {
            lock (this)
                OnError(e);
        }
        return i;
    }

    /// <summary>
    /// Reports the whole range as transferred, so a write normally completes after one call.
    /// </summary>
    private int WriteToStream(byte[] data, int offset, int count)
    {
        baseStream.o(data, offset, count);
        return count;
    }

    /// <summary>
    /// Handles one finished raw read after first waiting, outside the lock, on pool.g()'s event
    /// when there is one. Bytes go to the provider until it returns a record layer; the provider is
    /// then dropped and bytes go to recordLayer.d. Results are applied in order: the leading
    /// payload goes to the reader, then any payload is queued at the front. A Verbose type without
    /// a payload closes the stream, and an Off type retries the write queue.
    /// </summary>
    protected void OnReadCompleted(IAsyncResult asyncResult)
    {
        setupCompleteReady = pool.g();
        if (setupCompleteReady != null)
            setupCompleteReady.WaitOne();
        lock (this)
        {
            try
            {
                int len = readCallback.EndInvoke(asyncResult);

                // End of input: a waiting read gets whatever remains in the pool, and no new read
                // is started.
                if (len == 0)
                {
                    readAllData = true;
                    CompletePendingRead(null);
                    return;
                }

                ReadResult result;
                if (recordLayer == null)
                {
                    LayerResult layerResult = provider.b(buffer, 0, len);
                    recordLayer = layerResult.layer;
                    result = layerResult.result;
                    if (recordLayer != null)
                        provider = null;
                }
                else
                    result = recordLayer.d(buffer, 0, len);

                if (result.leadingPayload != null)
                    CompletePendingRead(result.leadingPayload);

                if (result.payload != null)
                {
                    if (result.contentType == LogLevel.Verbose)
                        shutdowned = true;
                    EnqueueWrite(result.payload, 0, result.payload.Length, null, ConnectionState.Open);
                }
                else if (result.contentType == LogLevel.Verbose)
                    OnError(null);
                else if (result.contentType == LogLevel.Off)
                    ProcessWriteQueue();

                if (!disposed && !shutdowned)
                    readCallback.BeginInvoke(buffer, 0, BufferSize, new AsyncCallback(OnReadCompleted), null);
            }
            catch (Exception ex)
            {
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// Exact type match, so a subclass of aby is treated as needing polling.
    /// </summary>
    private static bool IsReadAsync(abz stream)
    {
        return stream.GetType() == typeof(aby);
    }

    private bool IsAsync()
    {
        return IsReadAsync(baseStream);
    }

    /// <summary>
    /// Adds each base-stream write to the request's progress and issues the remainder until count
    /// is reached. A finished request with an async result goes into writtenRequests before it is
    /// completed, so EndWrite and OnCloseCompleted can find it. After shutdown the stream closes
    /// once the queue is empty or caller data is at its head. Every completion sets socketReady.
    /// </summary>
    protected void OnWriteCompleted(IAsyncResult asyncResult)
    {
        lock (this)
        {
            try
            {
                if (!disposed)
                {
                    int count = writeCallback.EndInvoke(asyncResult);
                    currentlyWriting.transferred += count;
                    if (currentlyWriting.transferred != currentlyWriting.count)
                    {
                        writeCallback.BeginInvoke(
                            currentlyWriting.buffer,
                            currentlyWriting.offset + currentlyWriting.transferred,
                            currentlyWriting.count - currentlyWriting.transferred,
                            new AsyncCallback(OnWriteCompleted),
                            null);
                    }
                    else
                    {
                        busy = false;
                        if (currentlyWriting.asyncResult != null)
                        {
                            writtenRequests.Add(currentlyWriting);
                            currentlyWriting.asyncResult.h(null);
                        }
                        if (shutdowned && (pendingWrites.Count == 0 || ((WriteRequest)pendingWrites[0]).mode == ConnectionState.Closed))
                            OnError(null);
                        else
                            ProcessWriteQueue();
                    }
                }
                if (!IsAsync())
                    socketReady.Set();
            }
            catch (Exception ex)
            {
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// A saved error is thrown first; caller data is then queued in Closed mode behind everything
    /// already queued.
    /// </summary>
    public y5 BeginWrite(byte[] data, int offset, int count, AsyncCallback callback, object state)
    {
        lock (this)
        {
            ThrowPendingError();
            if (disposed)
                throw new ObjectDisposedException(GetType().FullName);
            if (shutdowned)
                throw new ab6();
            return EnqueueWrite(data, offset, count, new y5(callback, state, this), ConnectionState.Closed);
        }
    }

    /// <summary>
    /// Open-mode requests go to index 0, ahead of earlier ones too: with [A] queued, adding P1 and
    /// then P2 gives [P2, P1, A].
    /// </summary>
    protected y5 EnqueueWrite(byte[] data, int offset, int count, y5 asyncResult, ConnectionState mode)
    {
        int index = pendingWrites.Count;
        if (mode == ConnectionState.Open)
            index = 0;
        WriteRequest request = new WriteRequest(data, offset, count, asyncResult, mode);
        pendingWrites.Insert(index, request);
        ProcessWriteQueue();
        return request.asyncResult;
    }

    protected int IndexOfResult(IAsyncResult asyncResult, ArrayList list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if ((object)((WriteRequest)list[i]).asyncResult == (object)asyncResult)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Searches writtenRequests, then the current write, then pendingWrites, returning null if the
    /// result is not found. It waits outside the lock so OnWriteCompleted can take it. A
    /// WaitTimeout of -1 waits indefinitely; any other expiry throws TimeoutException.
    /// </summary>
    public WriteRequest EndWrite(IAsyncResult asyncResult)
    {
        WriteRequest request;
        lock (this)
        {
            int pos = IndexOfResult(asyncResult, writtenRequests);
            if (pos < 0)
            {
                if (currentlyWriting != null && (object)currentlyWriting.asyncResult == (object)asyncResult)
                    request = currentlyWriting;
                else
                {
                    pos = IndexOfResult(asyncResult, pendingWrites);
                    if (pos < 0)
                        return null;
                    request = (WriteRequest)pendingWrites[pos];
                }
            }
            else
                request = (WriteRequest)writtenRequests[pos];
        }

        if (!request.asyncResult.IsCompleted && !request.asyncResult.AsyncWaitHandle.WaitOne(WaitTimeout, false))
            throw new TimeoutException();

        lock (this)
            writtenRequests.Remove(request);

        return request;
    }

    /// <summary>
    /// Adds received bytes to the pool, then serves a read that has not yet been given data. With
    /// 10 bytes pooled and count 4, pool.e is asked for 4; with 3 pooled, it is asked for 3. The
    /// read completes even when nothing was available.
    /// </summary>
    protected void CompletePendingRead(byte[] receivedBytes)
    {
        if (receivedBytes != null)
            pool.f(receivedBytes, 0, receivedBytes.Length);
        if (currentlyReading != null && currentlyReading.transferred == 0)
        {
            if (currentlyReading.asyncResult == null || !currentlyReading.asyncResult.IsCompleted)
            {
                int dataAvailable = pool.h();
                if (dataAvailable > currentlyReading.count)
                {
                    int num = pool.e(currentlyReading.buffer, currentlyReading.offset, currentlyReading.count);
                    currentlyReading.transferred = num;
                }
                else    //there's no enough data
                {
                    int num = pool.e(currentlyReading.buffer, currentlyReading.offset, dataAvailable);
                    currentlyReading.transferred = num;
                }

                if (currentlyReading.asyncResult != null)
                    currentlyReading.asyncResult.h(null);
            }
        }
    }

    public int AvailableBytes
    {
        get
        {
            lock (this)
                return pool.h();
        }
    }

    /// <summary>
    /// Allows one read at a time, and a finished stream with an empty pool throws SocketException.
    /// Pooled data completes the read at once. Otherwise, if baseStream.sh() is false the read
    /// completes immediately with nothing transferred; if true, it waits for OnReadCompleted.
    /// </summary>
    public y5 BeginRead(byte[] data, int offset, int count, AsyncCallback callback, object state)
    {
        lock (this)
        {
            ThrowPendingError();
            if (currentlyReading != null)
                throw new SocketException();
            if (AvailableBytes == 0 && readAllData)
                throw new SocketException();

            y5 result = new y5(callback, state, this);
            currentlyReading = new WriteRequest(data, offset, count, result, ConnectionState.Closed);
            if (pool.h() > 0)
                CompletePendingRead(null);
            else if (!baseStream.sh() && currentlyReading.asyncResult != null)
                currentlyReading.asyncResult.h(null);

            return result;
        }
    }

    /// <summary>
    /// Returns null for any result but the current read's. It waits outside the lock, through yk.a
    /// except under Mono, then clears currentlyReading so the next BeginRead is accepted.
    /// </summary>
    public WriteRequest EndRead(IAsyncResult asyncResult)
    {
        WriteRequest request;
        lock (this)
        {
            if ((object)asyncResult != (object)currentlyReading.asyncResult)
                return null;
            request = currentlyReading;
        }

        if (!request.asyncResult.IsCompleted)
        {
            if (!Devart.Common.Utils.MonoDetected)
            {
                if (!yk.a(request.asyncResult.AsyncWaitHandle, WaitTimeout))
                    throw new TimeoutException();
            }
            else if (!request.asyncResult.AsyncWaitHandle.WaitOne(WaitTimeout, false))
                throw new TimeoutException();
        }

        lock (this)
            currentlyReading = null;

        return request;
    }

    protected byte[] Concatenate(byte[] buffer, int offset1, int count1, byte[] buffer2, int offset2, int count2)
    {
        byte[] result = new byte[count1 + count2];
        Array.Copy(buffer, offset1, result, 0, count1);
        Array.Copy(buffer2, offset2, result, count1, count2);
        return result;
    }

    /// <summary>
    /// Removes the first count bytes from buffer, with count clamped to its length, and returns
    /// them: with 10 bytes and count 4, 4 are returned and 6 are left.
    /// </summary>
    protected byte[] SplitBuffer(ref byte[] buffer, int count)
    {
        if (buffer.Length < count)
            count = buffer.Length;
        byte[] result = new byte[count];
        Array.Copy(buffer, 0, result, 0, count);
        byte[] to = new byte[buffer.Length - count];
        if (to.Length != 0)
            Array.Copy(buffer, count, to, 0, to.Length);
        buffer = to;
        return result;
    }

    /// <summary>
    /// Caller data at the head blocks the whole queue while there is no record layer or
    /// recordLayer.e() is true. Open-mode bytes at the head go out unchanged. Caller data is
    /// wrapped by recordLayer.f, and buffer, offset and count are replaced with the wrapped output,
    /// so progress is counted in wrapped bytes.
    /// </summary>
    protected void ProcessWriteQueue()
    {
        if (busy)
            return;
        if (pendingWrites.Count == 0)
            return;
        if ((recordLayer == null && ((WriteRequest)pendingWrites[0]).mode == ConnectionState.Closed) ||
            (recordLayer != null && recordLayer.e() && ((WriteRequest)pendingWrites[0]).mode == ConnectionState.Closed))
            return;

        currentlyWriting = (WriteRequest)pendingWrites[0];
        pendingWrites.RemoveAt(0);
        busy = true;
        try
        {
            if (currentlyWriting.mode == ConnectionState.Closed)
            {
                currentlyWriting.buffer = recordLayer.f(currentlyWriting.buffer, currentlyWriting.offset, currentlyWriting.count, SavepointKind.Undo);
                currentlyWriting.offset = 0;
                currentlyWriting.count = currentlyWriting.buffer.Length;
            }

            writeCallback.BeginInvoke(currentlyWriting.buffer, currentlyWriting.offset, currentlyWriting.count, new AsyncCallback(OnWriteCompleted), null);
        }
        catch (Exception e)
        {
            OnError(e);
        }
    }

    public void Dispose()
    {
        lock (this)
            OnError(null);
    }

    /// <summary>
    /// Records the error and then acts only once. It closes the base stream, ignoring failures, and
    /// completes the current write with the error. Each queued write fails with that error, or with
    /// a connection-closed TlsAlertException when there is none, and is kept in writtenRequests.
    /// The read and close complete with the original, possibly null, exception.
    /// </summary>
    protected void OnError(Exception theException)
    {
        this.SaveException(theException);

        if (!disposed)
        {
            this.disposed = true;

            try
            {
                baseStream.s();
            }
            catch { }

            if (currentlyWriting != null && currentlyWriting.asyncResult != null)
            {
                writtenRequests.Add(currentlyWriting);
                currentlyWriting.asyncResult.h(theException);
            }

            Exception ex = theException;
            if (ex == null)
                ex = new TlsAlertException(ErrorCode.Ten, "The bytes could not be sent because the connection has been closed.");
            for (int i = 0; i < pendingWrites.Count; i++)
            {
                currentlyWriting = (WriteRequest)pendingWrites[i];
                writtenRequests.Add(currentlyWriting);
                if (currentlyWriting.asyncResult != null)
                    currentlyWriting.asyncResult.h(ex);
            }
            pendingWrites.Clear();

            if (currentlyReading != null && currentlyReading.asyncResult != null)
                currentlyReading.asyncResult.h(theException);

            if (closeRequest != null)
                closeRequest.h(theException);

            if (recordLayer != null)
                recordLayer.Dispose();

            if (!IsAsync())
                socketReady.Set();
        }
    }

    private void SaveException(Exception ex)
    {
        if(ex != null && this.exception == null)
        {
            lock (exceptionLock)
            {
                if (this.exception == null)
                    this.exception = ex;
            }
        }
    }

    public void ClearPendingError()
    {
        if(this.exception != null)
            lock (exceptionLock)
                this.exception = null;
    }

    /// <summary>
    /// Clears the saved error only if it has not been replaced in the meantime, so each error is
    /// thrown once.
    /// </summary>
    public void ThrowPendingError()
    {
        Exception exp = this.exception;
        if(exp != null)
        {
            lock (exceptionLock)
            {
                if (this.exception == exp)
                    this.exception = null;
            }
            throw exp;
        }
    }

    /// <summary>
    /// Callback for the internal close-alert write. It acts only if the request is found in
    /// writtenRequests; it then closes the base stream if the stream is still open and completes
    /// the caller's close request.
    /// </summary>
    private void OnCloseCompleted(IAsyncResult result)
    {
        lock (this)
        {
            int pos = IndexOfResult(result, writtenRequests);
            if (pos < 0)
                return;
            writtenRequests.RemoveAt(pos);
            try
            {
                if (!disposed)
                    baseStream.s();
            }
            catch
            {
            }
            if (closeRequest != null)
            {
                y5 req = closeRequest;
                closeRequest = null;
                req.h(null);
            }
        }
    }

    /// <summary>
    /// Requires a record layer to build the alert. A disposed stream completes the close at once;
    /// otherwise the alert is queued at the front, and its completion triggers OnCloseCompleted.
    /// </summary>
    public y5 BeginClose(AsyncCallback callback, object state)
    {
        lock (this)
        {
            y5 response = new y5(callback, state, this);
            byte[] alert = recordLayer.d(SortDirection.Ascending);
            closeRequest = response;
            if (disposed)
                response.h(null);
            else
                EnqueueWrite(alert, 0, alert.Length, new y5(new AsyncCallback(OnCloseCompleted), null, this), ConnectionState.Open);
            return response;
        }
    }

    /// <summary>
    /// Hands the close request out only once and waits for it without a timeout; a later call
    /// returns null.
    /// </summary>
    public y5 EndClose(IAsyncResult result)
    {
        y5 request;
        lock (this)
        {
            if (closeRequest == null)
                return null;
            request = closeRequest;
            closeRequest = null;
        }
        if (!request.IsCompleted)
            request.AsyncWaitHandle.WaitOne();
        return request;
    }

    /// <summary>
    /// When recordLayer.d returns null nothing is queued; the write has no completion to wait on.
    /// </summary>
    public void SendCloseNotify()
    {
        lock (this)
        {
            byte[] alert = recordLayer.d(SortDirection.Descending);
            if (alert != null)
                EnqueueWrite(alert, 0, alert.Length, null, ConnectionState.Open);
        }
    }

    public ExecutionContext Options
    {
        get { return context; }
    }

    public SecurityFlags Protocol
    {
        get
        {
            if (recordLayer != null)
                return recordLayer.g();
            return SecurityFlags.None;
        }
    }

    public ColumnInfo SecurityContext
    {
        get { return recordLayer.h(); }
    }

    /// <summary>
    /// connection.sj() if nonzero, otherwise -1, which WaitOne treats as infinite.
    /// </summary>
    private int WaitTimeout
    {
        get
        {
            if (connection.sj() != 0)
                return connection.sj();
            return -1;
        }
    }

    private delegate int ReadCallback(byte[] buffer, int offset, int count);

    private delegate int WriteCallback(byte[] buffer, int offset, int count);
}
