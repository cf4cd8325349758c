/*
 * Declares only shared types (delegates, enums, plain structs and interfaces) for the global
 * namespace and the Devart.Common, Devart.Data.PostgreSql, Devart.DbMonitor and Devart.Security
 * namespaces, with no logic of its own. Other code passes these values around. The numeric values
 * matter: several enums are bit sets meant to be combined with bitwise OR, some reuse one value
 * under two names, and several have no member for zero. Because of that, changing a number changes
 * behavior for any code that stores, compares or masks it.
 */
using System;
using System.ComponentModel;

internal delegate void ExecuteCallback(ExecutionContext context, ColumnInfo column, ParameterSet parameters, FlagHolder flag);
internal delegate void FetchCallback(ExecutionContext context, RecordSource source, StatementInfo statement);
internal enum SortDirection
{
    Ascending=0,
    Descending=1,
    Unsorted=2,
}
internal enum WritePriority
{
    Closed=0,
    Open=1,
}
internal enum LogLevel
{
    Off=0,
    Errors=1,
    Warnings=2,
    Verbose=3,
}
internal enum CacheMode
{
    None=0,
    Memory=1,
    Disk=2,
    Hybrid=3,
}
internal delegate void ProgressCallback(object sender, int progress);
internal delegate void OptionChangedHandler(string name, object value);
/// <summary>
/// There is no member for 0, so default(RetryPolicy) and an uninitialized field hold a value with
/// no name. The numbers are not contiguous either: 3 is skipped, so a cast from an arbitrary int
/// can produce an unnamed value.
/// </summary>
internal enum RetryPolicy
{
    Once=1,
    Twice=2,
    Quadruple=4,
    Five=5,
    Six=6,
}
internal enum ParameterKind
{
    Input=0,
    Output=1,
    InputOutput=2,
    ReturnValue=3,
    Reserved=4,
    Extra=5,
}
internal interface IValueWriter
{
    void WriteByte(byte value);
    void WriteInt(int value);
    void WriteString(string value);
}
internal interface IValueReader
{
    byte ReadByte();
    int ReadInt();
    string ReadString();
}
internal enum BufferKind
{
    Small=1,
    Large=24,
}
internal enum ChannelState
{
    Idle=0,
    Busy=1,
}
/// <summary>
/// These structs declare no layout attribute, so C# gives them sequential layout. Their IntPtr
/// fields are 4 bytes in a 32-bit process and 8 bytes in a 64-bit one, so struct size and field
/// offsets depend on the bitness of the process.
/// </summary>
internal struct RowHeader
{
    public int Flags;

    public IntPtr Offset;
}
internal struct PageHeader
{
    public int Flags;

    public IntPtr Offset;

    public int Count;

    public IntPtr Next;

    public IntPtr Previous;
}
internal struct ColumnHeader
{
    public int Index;

    public IntPtr Offset;
}
internal struct IndexRecord
{
    public int First;

    public int Second;

    public int Third;

    public int Fourth;

    public IntPtr Extra;
}
internal struct KeyEntry
{
    public int Hash;

    public int Length;

    public IntPtr Value;
}
internal struct TableEntry
{
    public int Id;

    public int Length;

    public int Kind;

    public IntPtr Data;
}
/// <summary>
/// Fields are byte, byte, short and int in that order, so each one lands on its natural alignment
/// and the struct occupies 8 bytes with no padding.
/// </summary>
internal struct PacketHeader
{
    public byte Version;

    public byte Type;

    public short Length;

    public int Checksum;
}
internal interface IDataTransformer
{
    void Reset();
    byte[] Transform(byte[] data);
    int GetVersion();
}
/// <summary>
/// Default and Sequential share the value 3. Comparisons cannot tell them apart, and Enum name
/// lookups for 3 may return either name.
/// </summary>
internal enum ReadMode
{
    Sequential=3,
    Random=4,
    Default=3,
}
/// <summary>
/// Each member is a single bit, from 2 up to 128, so any of them can be combined with OR. No member
/// uses bit 1, so a value of 0 means no flag is set.
/// </summary>
[Flags]
internal enum FilterFlags
{
    Bold=16,
    Highlight=128,
    Italic=8,
    Underline=4,
    Strike=32,
    Hidden=64,
    Locked=2,
}
internal enum ChangeKind
{
    Insert=1,
    Update=2,
}
internal enum ToggleState
{
    On=1,
    Off=0,
}
internal interface IEncryptor
{
    byte[] Encrypt(byte[] data);
}
internal interface IHashComputer
{
    void ComputeHash(byte[] data, byte[] hash);
}
internal interface IRequestHandler
{
    void Handle(ResponseMessage message);
}
internal enum Availability
{
    Unavailable=0,
    Available=1,
}
internal enum AccessLevel
{
    Read=1,
    Write=2,
}
/// <summary>
/// Secure is int.MinValue, the sign bit. Any combination that includes it is a negative int, so
/// test it with a mask rather than a greater-than-zero check. Pooling, Compression and Encryption
/// take the next three high bits below it.
/// </summary>
[Flags]
internal enum ConnectionOptions
{
    None=0,
    Pooling=268435456,
    Compression=536870912,
    Encryption=1073741824,
    Trace=1,
    Secure=int.MinValue,
    Async=4,
    Timeout=64,
    Retry=128,
    Batch=256,
}
/// <summary>
/// Mask (7) equals Prepared|Cached|Streamed and can isolate those low three bits. Default (3840) is
/// 256+512+1024+2048, which is Schema|Keys|Batch|Async. Bits 4096 and 8192 are unused; Unique and
/// Nullable sit above them.
/// </summary>
[Flags]
internal enum ExecutionFlags
{
    None=0,
    Prepared=1,
    Cached=2,
    Streamed=4,
    Scrollable=8,
    Mask=7,
    Buffered=16,
    Locked=32,
    Readonly=64,
    Forward=128,
    Schema=256,
    Keys=512,
    Batch=1024,
    Async=2048,
    Default=3840,
    Nullable=32768,
    Unique=16384,
}
/// <summary>
/// Every value is a multiple of 65536. Connection and Generic are both 65536, so they compare equal
/// and either name may come back when the value is formatted.
/// </summary>
internal enum NativeErrorCode
{
    Timeout=262144,
    Connection=65536,
    Protocol=458752,
    Auth=131072,
    Memory=589824,
    Network=524288,
    Server=327680,
    None=0,
    Generic=65536,
}
internal enum ReplyMode
{
    Immediate=0,
    Deferred=32,
    Streamed=4096,
}
internal struct SessionHeader
{
    public IntPtr Handle;

    public int Flags;

    public int Size;

    public IntPtr Pointer;
}
internal struct BlockHeader
{
    public int Length;

    public int Kind;

    public IntPtr Pointer;
}
internal struct SegmentHeader
{
    public int Index;

    public IntPtr Pointer;
}
internal struct FrameHeader
{
    public int Index;

    public IntPtr Pointer;
}
internal struct RecordHeader
{
    public IntPtr Pointer;

    public int Flags;

    public int Size;

    public IntPtr Next;
}
internal struct ChunkHeader
{
    public int Kind;

    public int Length;

    public int Flags;

    public IntPtr Pointer;
}
/// <summary>
/// Four single-byte-or-short fields precede four ints, so the ints start at offset 4 and the struct
/// is 20 bytes in sequential layout.
/// </summary>
internal struct PacketInfo
{
    public byte Kind;

    public byte Priority;

    public short Port;

    public int Sequence;

    public int Offset;

    public int Size;

    public int Total;
}
internal struct TokenHeader
{
    public IntPtr Pointer;

    public int Kind;

    public int Length;

    public IntPtr Next;
}
/// <summary>
/// The backing type is byte, so Terminator (255) is the largest value the type can hold.
/// </summary>
internal enum WireCode : byte
{
    Zero=0,
    One=1,
    Two=2,
    Eleven=11,
    Twelve=12,
    Thirteen=13,
    Fourteen=14,
    Fifteen=15,
    Sixteen=16,
    Twenty=20,
    Reserved253=253,
    Reserved254=254,
    Terminator=255,
}
internal enum ErrorCode : byte
{
    None=0,
    Ten=10,
    Twenty=20,
    TwentyOne=21,
    TwentyTwo=22,
    Thirty=30,
    Forty=40,
    FortyTwo=42,
    FortyThree=43,
    FortyFour=44,
    FortyFive=45,
    FortySix=46,
    FortySeven=47,
    FortyEight=48,
    FortyNine=49,
    Fifty=50,
    FiftyOne=51,
    Sixty=60,
    Seventy=70,
    SeventyOne=71,
    Eighty=80,
    Ninety=90,
    Hundred=100,
}
internal enum StepKind
{
    Start=0,
    Middle=1,
    Finish=2,
    Abort=3,
}
/// <summary>
/// No member uses bit 1. Forced|Deferred is 6.
/// </summary>
[Flags]
internal enum SyncFlags
{
    None=0,
    Forced=2,
    Deferred=4,
}
[Flags]
internal enum OpenFlags
{
    None=0,
    Read=1,
    Write=2,
    Create=4,
}
internal enum Toggle
{
    Off=0,
    On=1,
}
/// <summary>
/// Combined is 1048998, which is Partial (1048576) plus 422. The 422 breaks down as Extended 256 +
/// Reserved 128 + Owner 32 + Execute 4 + Write 2, so Combined includes neither Read nor Delete. All
/// is int.MaxValue, every bit except the sign bit.
/// </summary>
[Flags]
internal enum SecurityFlags
{
    None=0,
    Read=1,
    Write=2,
    Execute=4,
    Delete=8,
    Admin=16,
    Owner=32,
    Guest=64,
    Reserved=128,
    Extended=256,
    Combined=1048998,
    Partial=1048576,
    All=int.MaxValue,
}
internal enum ProcessState
{
    New=0,
    Starting=1,
    Running=2,
    Paused=3,
    Resuming=4,
    Stopping=5,
    Stopped=6,
}
internal enum Priority
{
    Lowest=0,
    Low=1,
    Normal=2,
    High=3,
}
internal enum ControlCode
{
    Special=65281,
}
internal enum SavepointKind : byte
{
    Start=20,
    Release=21,
    Rollback=22,
    Undo=23,
}
internal enum ResultKind
{
    Success=0,
    Failure=1,
}
internal enum StatusKind : byte
{
    Active=1,
    Inactive=2,
}
namespace Devart.Common
{
    public delegate void ComponentAddedEventHandler(IComponent component);
    public delegate void ComponentRemovedEventHandler(IComponent component);
    /// <summary>
    /// All (3) is exactly Schema|Data.
    /// </summary>
    [Flags]
    public enum DumpMode
    {
        All=3,
        Schema=1,
        Data=2,
    }
    public delegate object GetSymbolsHandler(string ch);
    /// <summary>
    /// All (63) is the OR of the six single-bit members, from Columns (1) up to OrderBy (32).
    /// </summary>
    [Flags]
    public enum ParserBehavior
    {
        None=0,
        Columns=1,
        Tables=2,
        Where=4,
        GroupBy=8,
        Having=16,
        OrderBy=32,
        All=63,
    }
    public delegate void ProxyOptionsPropertyChanged(string name, object value);
    public enum TransactionAction
    {
        BeginTransaction=1,
        Commit=2,
        Rollback=3,
        Savepoint=4,
        ReleaseSavepoint=5,
        RollbackToSavepoint=6,
    }
    public delegate void TransactionStateChangedEventHandler(object sender, TransactionStateChangedEventArgs e);
    public delegate void TransactionStateChangingEventHandler(object sender, TransactionStateChangingEventArgs e);
}
namespace Devart.Data.PostgreSql
{
    public delegate void OnChangeEventHandler(object sender, PgSqlTableChangeEventArgs e);
    public delegate void PgSqlAlerterAlertEventHandler(object sender, PgSqlAlerterAlertEventArgs e);
    public delegate void PgSqlAlerterErrorEventHandler(object sender, PgSqlAlerterErrorEventArgs e);
    public delegate void PgSqlAlerterStoppedEventHandler(object sender, PgSqlAlerterStoppedEventArgs e);
    public delegate void PgSqlDependencyErrorEventHandler(object sender, PgSqlDependencyErrorEventArgs e);
    /// <summary>
    /// The thirteen members from Aggregates (1) to Constraints (4096) are consecutive bits. All is
    /// 8191, which is 2^13-1, their full union.
    /// </summary>
    [Flags]
    public enum PgSqlDumpObjects
    {
        None=0,
        Aggregates=1,
        Domains=2,
        Indexes=4,
        Languages=8,
        Schemas=16,
        Sequences=32,
        StoredProcs=64,
        Tables=128,
        Triggers=256,
        Types=512,
        Views=1024,
        Users=2048,
        Constraints=4096,
        All=8191,
    }
    public delegate void PgSqlErrorEventHandler(object sender, PgSqlErrorEventArgs e);
    public delegate void PgSqlInfoMessageEventHandler(object sender, PgSqlInfoMessageEventArgs e);
    /// <summary>
    /// Neither member is 0, and each is a single bit, so Read|Write gives 393216 for opening in
    /// both modes.
    /// </summary>
    [Flags]
    public enum PgSqlLargeObjectOpenMode
    {
        Write=131072,
        Read=262144,
    }
    public delegate void PgSqlLoaderErrorEventHandler(object sender, PgSqlLoaderErrorEventArgs e);
    public enum PgSqlLoaderMode
    {
        Binary=1,
        Text=2,
    }
    public delegate void PgSqlNotificationEventHandler(object sender, PgSqlNotificationEventArgs e);
    public delegate void PgSqlRowUpdatedEventHandler(object sender, PgSqlRowUpdatedEventArgs e);
    public delegate void PgSqlRowUpdatingEventHandler(object sender, PgSqlRowUpdatingEventArgs e);
    /// <summary>
    /// Most values equal PostgreSQL's built-in type OIDs for the named types, for example Int 23,
    /// Text 25 and Json 114. Row, Array and LargeObject use 1, 2 and 3 instead.
    /// </summary>
    public enum PgSqlType
    {
        BigInt=20,
        Bit=1560,
        Boolean=16,
        Box=603,
        ByteA=17,
        Char=1042,
        Circle=718,
        Date=1082,
        Double=701,
        Int=23,
        Interval=1186,
        Line=628,
        LSeg=601,
        Money=790,
        Numeric=1700,
        Path=602,
        Point=600,
        Polygon=604,
        Real=700,
        SmallInt=21,
        Text=25,
        Time=1083,
        TimeStamp=1114,
        TimeStampTZ=1184,
        TimeTZ=1266,
        VarBit=1562,
        VarChar=1043,
        Uuid=2950,
        Row=1,
        Array=2,
        LargeObject=3,
        Xml=142,
        IntRange=3904,
        BigIntRange=3926,
        NumericRange=3906,
        TimeStampRange=3908,
        TimeStampTZRange=3910,
        DateRange=3912,
        CIdr=650,
        Inet=869,
        MacAddr=829,
        Json=114,
    }
    /// <summary>
    /// Undefined is 65535 rather than 0. As a result, default(ProtocolVersion) has no name.
    /// </summary>
    public enum ProtocolVersion
    {
        Undefined=65535,
        Ver20=1,
        Ver30=2,
    }
    /// <summary>
    /// The order is not by seriousness: Panic is 2, after Error. Do not use numeric comparisons to
    /// rank severities.
    /// </summary>
    public enum Severity
    {
        Fatal=0,
        Error=1,
        Panic=2,
        Warning=3,
        Notice=4,
        Debug=5,
        Info=6,
        Log=7,
    }
    /// <summary>
    /// Allow is 0, so it is the value an unset SslMode field holds.
    /// </summary>
    public enum SslMode
    {
        Allow=0,
        Disable=1,
        Prefer=2,
        Require=3,
    }
    public enum TransactionErrorBehavior
    {
        None=0,
        RollbackTransaction=1,
    }
}
namespace Devart.DbMonitor
{
    /// <summary>
    /// The values run from 0 to 16 without gaps, which is 17 event types.
    /// </summary>
    internal enum MonitorClientEventType
    {
        AppStarted=0,
        AppFinished=1,
        Connect=2,
        Disconnect=3,
        BeginTransaction=4,
        Commit=5,
        Rollback=6,
        Savepoint=7,
        Prepare=8,
        Unprepare=9,
        Execute=10,
        Fetch=11,
        Blob=12,
        ObjectCreate=13,
        ObjectDestroy=14,
        ConnectionPool=15,
        Misc=16,
    }
}
namespace Devart.Security
{
    /// <summary>
    /// None is 5, not 0, so default(StorageType) is File.
    /// </summary>
    internal enum StorageType
    {
        File=0,
        WinStorage=1,
        Resource=2,
        Binary=3,
        Memory=4,
        None=5,
    }
}
