using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.SytaTor.Trial
{
	/// <summary>
	/// The product's licence as the start page and the trial text read it. No licence key exists
	/// for the product: it runs as the evaluation that the shell's product info keeps
	/// (ProductInfo.EvaluationDaysLeft, which CheckTrial and ValidateLaysense check).
	/// </summary>
	internal static class ProductLicense
	{
		/// <summary>
		/// Days left of the evaluation; the first call on a machine starts it.
		/// </summary>
		public static int EvaluationDaysLeft
		{
			get { return ((ProductInfo)ServiceManager.Shell.ProductInfo).EvaluationDaysLeft; }
		}

		/// <summary>
		/// Whether a licence can still be bought and activated for the product: always, since the
		/// product only runs as an evaluation.
		/// </summary>
		public static bool CanActivate
		{
			get { return true; }
		}
	}
}
