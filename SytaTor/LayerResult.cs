/// <summary>
/// Pairs a zl record layer with the ReadResult produced alongside it.
/// </summary>
internal struct LayerResult
{
    public zl layer;
    public ReadResult result;
    public LayerResult(zl layer, ReadResult result)
    {
        this.layer = layer;
        this.result = result;
    }
}
