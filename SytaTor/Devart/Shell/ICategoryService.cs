using System;

namespace Devart.Shell
{
	/// <summary>
	/// The connection categories of the providers, by id.
	/// </summary>
	[System.Runtime.InteropServices.Guid("C00C3DFD-0F2F-4E64-96C4-EB6E74F71989")]
	public interface ICategoryService
	{
		/// <summary>
		/// The category with the id; ArgumentException for an unknown id.
		/// </summary>
		ICategory GetCategory(Guid categoryId);

		ICategoryImageProvider GetCategoryImageProviderByCategory(Guid categoryId);
	}
}
