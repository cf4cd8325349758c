/*
 * SqlToken that stores its own base offset and length, so BaseOffset, BaseLength and Span report
 * these instead of offset and length.
 */
using System;

internal class PositionedToken : SqlToken
{
    private readonly int baseLength;
    private readonly int baseOffset;

    public PositionedToken(TokenKind kind, object val, int num, int begin, int end, int curValPos, int curValLen, int baseOffset, int baseLength)
        : base(kind, val, num, begin, end, curValPos, curValLen)
    {
        this.baseOffset = baseOffset;
        this.baseLength = baseLength;
    }

    public override int BaseOffset
    {
        get
        {
            return baseOffset;
        }
    }

    public override int BaseLength
    {
        get
        {
            return baseLength;
        }
    }

    /// <summary>
    /// Measured from baseOffset: end 20 with baseOffset 5 gives 15.
    /// </summary>
    public override int Span
    {
        get
        {
            return this.end - baseOffset;
        }
    }
}
