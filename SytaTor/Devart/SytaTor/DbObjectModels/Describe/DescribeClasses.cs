/*
 * Progress callback; a finished describe sends inProgress false, a null label and zeros.
 */
namespace Devart.SytaTor.DbObjectModels.Describe
{
	public delegate void DescribeProgressEventHandler(bool inProgress, string label, int amountCompleted, int total);
}
