using System;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The document factory of a provider's compare module: it opens the provider's comparison
	/// documents (*.dcomp).
	/// </summary>
	public class CompareDocumentFactory : DocumentFactory
	{
		public CompareDocumentFactory(Guid provider)
			: base(provider)
		{
		}
	}
}
