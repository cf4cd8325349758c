namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// What a mapper loads: Connection is the source (a ServerObjectSourceConnection for a
	/// database).
	/// </summary>
	public class RepositoryOptions
	{
		public object Connection { get; set; }
	}
}
