using System.IO;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Writes a report of a comparison.
	/// </summary>
	public interface IReportRenderer
	{
		void Render(Stream output);
	}
}
