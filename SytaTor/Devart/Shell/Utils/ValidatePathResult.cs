/*
 * Two outcomes of checking a path: accepted, or not found.
 */
namespace Devart.Shell.Utils
{
	public enum ValidatePathResult
	{
		Ok,
		NotFound
	}
}
