internal abstract class SymmetricCipherBase : System.Security.Cryptography.SymmetricAlgorithm
{
    /// <summary>
    /// Always returns a new DefaultCipher, so each call gives a separate instance.
    /// </summary>
    public static SymmetricCipherBase CreateCipher()
    {
        return new DefaultCipher();
    }

    protected SymmetricCipherBase()
    {
    }
}
