/*
 * Immutable token holding a kind, a value and several positions. Its span and base offset are
 * measured from offset and are virtual, so PositionedToken can supply its own base. ToString
 * returns the value's text, or an empty string when the value is null.
 */
using System;

internal partial class SqlToken
{
	public readonly TokenKind category;
	public readonly object value;
	public readonly int index;
	public readonly int start;
	public readonly int end;
	public readonly int offset;
	public readonly int length;

	public SqlToken(TokenKind kind, object val, int num, int begin, int end, int curValPos, int curValLen)
	{
		category = kind;
		value = val;
		index = num;
		start = begin;
		this.end = end;
		offset = curValPos;
		length = curValLen;
	}

    public override string ToString()
    {
        return value == null ? String.Empty : value.ToString();
    }

    /// <summary>
    /// start minus offset: start 12 with offset 10 gives 2.
    /// </summary>
    public int Remaining
    {
        get
        {
            return start - offset;
        }
    }

    public virtual int BaseOffset
    {
        get
        {
            return offset;
        }
    }

    public virtual int BaseLength
    {
        get
        {
            return length;
        }
    }

    public virtual int Span
    {
        get
        {
            return end - offset;
        }
    }

    /// <summary>
    /// Both shared instances have every position at zero, and each one's ToString returns an empty
    /// string.
    /// </summary>
    public static SqlToken Empty = new SqlToken(TokenKind.Invalidated, "", 0, 0, 0, 0, 0);
    public static SqlToken Null = new SqlToken(TokenKind.End, null, 0, 0, 0, 0, 0);
}
