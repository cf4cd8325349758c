using System.Collections.Generic;

namespace Devart.SytaTor.Repository.Obsolete
{
	/// <summary>
	/// The names of the declarations a search found.
	/// </summary>
	public interface IDeclarationList : IEnumerable<string>
	{
		int Count { get; }
	}
}
