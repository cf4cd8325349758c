/// <summary>
/// Gives the platform default encoding or the encoding for a given code page.
/// </summary>
internal static class TextEncodings
{
    public static System.Text.Encoding DefaultEncoding() => System.Text.Encoding.Default;

    public static System.Text.Encoding EncodingByCodePage(int codePage) => System.Text.Encoding.GetEncoding(codePage);
}
