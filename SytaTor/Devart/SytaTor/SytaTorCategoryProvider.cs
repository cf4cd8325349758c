using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// A provider's connection categories: the default ones the provider makes.
	/// </summary>
	public abstract class SytaTorCategoryProvider : ICategoryProvider
	{
		private IList<ICategory> categories;

		protected SytaTorCategoryProvider(Guid provider)
		{
			Provider = provider;
		}

		public Guid Provider { get; private set; }

		public IList<ICategory> Categories
		{
			get { return categories ?? (categories = CreateDefaultCategories()); }
		}

		protected abstract IList<ICategory> CreateDefaultCategories();
	}
}
