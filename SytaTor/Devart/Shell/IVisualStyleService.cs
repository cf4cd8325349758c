namespace Devart.Shell
{
	/// <summary>
	/// The program's visual style; the program has none of its own, so controls keep the system's
	/// look.
	/// </summary>
	[System.Runtime.InteropServices.Guid("C2ED264F-2352-48C5-9ABF-DA735090CE73")]
	public interface IVisualStyleService
	{
	}
}
