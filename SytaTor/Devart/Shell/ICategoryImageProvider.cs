using System;
using System.Drawing;

namespace Devart.Shell
{
	/// <summary>
	/// The images of categories.
	/// </summary>
	public interface ICategoryImageProvider
	{
		Image GetImage(Guid categoryId);
	}
}
