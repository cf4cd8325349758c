namespace Devart.Common.Threading
{
	/// <summary>
	/// Receives the progress of a long piece of work.
	/// </summary>
	public interface IProgress
	{
	}
}
