using System;
using System.Globalization;
using System.Xml;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A comparison of two sides (source and target) into comparison objects of type T: check
	/// the sides, describe them, map their objects and compare each pair. The options are those
	/// of the group ComparisonOptionsId names.
	/// </summary>
	public abstract class DatabaseComparison<T> : IAsyncOperation where T : class
	{
		private readonly IIocContainer container;
		private readonly ComparisonResult<T> result = new ComparisonResult<T>();
		private readonly ComparisonProgressInfo progressInfo = new ComparisonProgressInfo();
		private IMetadataProvider sourceProvider;
		private IMetadataProvider targetProvider;
		private volatile bool cancelRequested;
		private bool mapped;

		protected DatabaseComparison(IIocContainer container)
		{
			this.container = container;
		}

		protected IIocContainer Container
		{
			get { return container; }
		}

		public IMetadataProvider SourceProvider
		{
			get { return sourceProvider; }
			set
			{
				sourceProvider = value;
				OnSourceStorageChanged();
			}
		}

		public IMetadataProvider TargetProvider
		{
			get { return targetProvider; }
			set
			{
				targetProvider = value;
				OnTargetStorageChanged();
			}
		}

		public IOptionGroup Options { get; set; }

		public abstract string ComparisonOptionsId { get; }

		protected abstract string SyncOptionsId { get; }

		public ComparisonResult<T> Result
		{
			get { return result; }
		}

		public ComparisonProgressInfo ProgressInfo
		{
			get { return progressInfo; }
		}

		public bool IsRunning { get; private set; }

		protected bool IsCancelRequested
		{
			get { return cancelRequested; }
		}

		public bool CancelRequested
		{
			get { return cancelRequested; }
		}

		/// <summary>
		/// The kinds of objects the comparison groups its objects by.
		/// </summary>
		protected virtual string[] GroupNames
		{
			get { return new[] { "Table", "View" }; }
		}

		/// <summary>
		/// The last status message.
		/// </summary>
		public string StatusMessage { get; private set; }

		public event EventHandler Progress;

		public event EventHandler StatusChanged;

		public void Cancel()
		{
			cancelRequested = true;
		}

		/// <summary>
		/// Whether the comparison can run: both sides are set and can be read.
		/// </summary>
		public virtual bool CheckProperties()
		{
			return sourceProvider != null && targetProvider != null && sourceProvider.IsValid && targetProvider.IsValid;
		}

		public virtual void CopyTo(DatabaseComparison<T> comp)
		{
			if (comp == null)
				return;
			comp.sourceProvider = sourceProvider;
			comp.targetProvider = targetProvider;
			comp.Options = Options;
		}

		public virtual void SaveMapping(XmlTextWriter writer)
		{
		}

		public virtual void LoadMapping(XmlReader reader)
		{
		}

		public virtual void ClearMap()
		{
			result.ComparisonObjects.Clear();
		}

		protected virtual void DoDescribe()
		{
		}

		protected virtual void DoMapping()
		{
		}

		protected virtual void DoRemapping()
		{
			DoMapping();
		}

		protected abstract void DoCompare();

		/// <summary>
		/// Describes and maps the sides (the wizard's mapping page shows the objects mapped); the
		/// next Compare compares these objects without describing again.
		/// </summary>
		public void Map()
		{
			if (!CheckProperties())
				throw new MessageException("The source and the target of the comparison are not set, cannot be read or are the same.");
			DoDescribe();
			DoMapping();
			mapped = true;
		}

		/// <summary>
		/// Describes and maps the sides (unless just mapped), then compares the mapped objects; a
		/// cancel stops it between the stages and objects.
		/// </summary>
		public void Compare()
		{
			if (!CheckProperties())
				throw new MessageException("The source and the target of the comparison are not set, cannot be read or are the same.");
			IsRunning = true;
			cancelRequested = false;
			bool remap = !mapped;
			mapped = false;
			try
			{
				if (remap)
					DoDescribe();
				if (remap && !cancelRequested)
					DoMapping();
				if (!cancelRequested)
					DoCompare();
			}
			finally
			{
				IsRunning = false;
			}
		}

		/// <summary>
		/// Compares again the objects mapped now, without describing the sides anew.
		/// </summary>
		public void CompareMapped()
		{
			mapped = true;
			Compare();
		}

		protected void OutputStatusBarMessage(string message, bool isError)
		{
			StatusMessage = message;
			if (StatusChanged != null)
				StatusChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The message of a stage, naming the two sides.
		/// </summary>
		protected string GetMessage(ComparisonMessageType type)
		{
			return string.Format(CultureInfo.CurrentCulture, "{0} -> {1}", sourceProvider.Name, targetProvider.Name);
		}

		protected virtual void OnProgress(EventArgs e)
		{
			if (Progress != null)
				Progress(this, e ?? EventArgs.Empty);
		}

		protected virtual void OnSourceStorageChanged()
		{
			ClearMap();
		}

		protected virtual void OnTargetStorageChanged()
		{
			ClearMap();
		}
	}
}
