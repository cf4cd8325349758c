using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The connection categories of a provider, registered in its container.
	/// </summary>
	public interface ICategoryProvider
	{
		Guid Provider { get; }

		IList<ICategory> Categories { get; }
	}
}
