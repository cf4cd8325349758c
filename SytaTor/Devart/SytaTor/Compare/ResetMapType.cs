namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// What a remapping starts from: the mapping as it is, a new mapping of the objects, or a new
	/// mapping of the schemas and the objects.
	/// </summary>
	public enum ResetMapType
	{
		None,
		Mapping,
		Full
	}
}
