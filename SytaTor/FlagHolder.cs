/// <summary>
/// Mutable box around one boolean, true unless the constructor says otherwise.
/// </summary>
internal class FlagHolder
{
    private bool flag;

    public FlagHolder() : this(true)
    {
    }

    public FlagHolder(bool flag)
    {
        this.flag = flag;
    }

    public bool Flag
    {
        get { return flag; }
        set { flag = value; }
    }
}
