/*
 * Base for per-provider object factories. A derived class supplies the provider's name and factory
 * ids, and CreateObject hands out objects by type name; here it knows only ProductInfo, which is
 * set from outside. Derived classes can extend CreateObject and use Instantiate to run a creation
 * delegate.
 */
using System;
using Devart.Shell;
using Devart.Shell.Utils;

namespace Devart.SytaTor
{
	/// <summary>
	/// Database provider object factory
	/// </summary>
	public abstract class DatabaseProviderObjectFactory : IDatabaseProviderObjectFactory
	{
		private IProductInfo productInfo = null;

		public DatabaseProviderObjectFactory() : base() 
		{ 
		}

		public Guid Guid
		{
			get 
			{ 
				// Read from the runtime type, so each derived class reports the GUID of its own
				// type, which is taken from its GuidAttribute when it has one.
				return this.GetType().GUID;
			}
		}

		#region Properties
		public abstract string Name { get; }

		public abstract Guid ObjectEditorFactoryId { get; }

		public abstract Guid EditorFactoryId { get; }

		public abstract Guid LanguageServiceId { get; }

		public IProductInfo ProductInfo
		{
			get
			{
				return productInfo;
			}
			set
			{
				productInfo = value;
			}
		}
		#endregion


		#region IDatabaseProviderObjectFactory Members

		public virtual object CreateObject(string objectType)
		{
			switch (objectType)
			{
				// The match is case-sensitive. Any other name falls through to the
				// NotSupportedException below, which an overriding CreateObject reaches by calling
				// this base version.
				case "ProductInfo": return this.ProductInfo;
			}

			throw new NotSupportedException(
				string.Format(
				SR.DatabaseProviderObjectFactory_NotSupported, 
				objectType));
		}

		#endregion

		protected delegate object CreateInstanceDelegate();

		protected static object Instantiate(CreateInstanceDelegate creator)
		{
			return creator();
		}
	}
}
