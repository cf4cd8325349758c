/// <summary>
/// Fields marshal in declaration order, with strings as UTF-16 pointers, so reordering or inserting
/// fields changes the native layout.
/// </summary>
internal struct NativeEntry {
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
    private string _SourceName;

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
    public string LabelText;

    public int Size;

    public int Flags;

    public int Reserved;

    public System.IntPtr Handle;

    public int Status;

    public string Name {
        get {
            return _SourceName;
        }
        set {
            _SourceName = value;
        }
    }

    public string Label {
        get {
            return LabelText;
        }
        set {
            LabelText = value;
        }
    }
}
