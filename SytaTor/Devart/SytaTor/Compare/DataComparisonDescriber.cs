using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Repository.Describe;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Describes the two sides of a data comparison: the provider's describer adds one operation
	/// per side (source first), and each is run and its models bound. A failure of an operation
	/// ends the describe (OperationFailed throws it).
	/// </summary>
	public abstract class DataComparisonDescriber
	{
		private readonly IIocContainer container;
		private readonly List<IDataAsyncDescriber> operations = new List<IDataAsyncDescriber>();

		protected DataComparisonDescriber(IIocContainer container)
		{
			this.container = container;
		}

		protected IIocContainer Container
		{
			get { return container; }
		}

		public IMetadataProvider SourceProvider { get; set; }

		public IMetadataProvider TargetProvider { get; set; }

		public IOptionGroup Options { get; set; }

		protected IList<IDataAsyncDescriber> Operations
		{
			get { return operations; }
		}

		protected abstract void InitializeOperations();

		protected virtual void OperationFailed(AsyncExceptionEventArgs e)
		{
			throw e.Exception;
		}

		/// <summary>
		/// The models of each operation, in the order of the operations.
		/// </summary>
		public IList<IList<IDbObjectModel>> Execute()
		{
			operations.Clear();
			InitializeOperations();
			List<IList<IDbObjectModel>> results = new List<IList<IDbObjectModel>>();
			foreach (IDataAsyncDescriber operation in operations)
			{
				try
				{
					RepositoryOptions options = new RepositoryOptions { Connection = operation.Connection };
					results.Add(container.Resolve<ServerExecutor>().Execute(operation, options));
				}
				catch (Exception ex)
				{
					OperationFailed(new AsyncExceptionEventArgs(operation, ex));
				}
			}
			return results;
		}
	}
}
