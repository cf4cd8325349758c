/// <summary>
/// A type of the TLS stack that the callback declarations of 005's shared enum file name; the TLS
/// stack is not built (SSL goes through SslStream), so it carries no members.
/// </summary>
internal sealed class ParameterSet
{
}
