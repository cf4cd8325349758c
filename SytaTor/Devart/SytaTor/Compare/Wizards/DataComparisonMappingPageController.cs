using System;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// Maps a comparison for its wizard's mapping page: describes and maps the sides, shows the
	/// objects and updates the page's toolbar.
	/// </summary>
	public class DataComparisonMappingPageController : IDisposable
	{
		readonly IIocContainer container;

		public DataComparisonMappingPageController(IIocContainer container)
		{
			this.container = container;
		}

		protected DataComparison Comparison { get; private set; }

		protected SytaTorWizard ComparisonWizard { get; private set; }

		protected DatabaseComparisonMappingPage Page { get; private set; }

		protected IMessageService Messages { get; private set; }

		public virtual void Initialize(SytaTorWizard wizard, DatabaseComparisonMappingPage page, DataComparison dataComparison, IMessageService messageService)
		{
			ComparisonWizard = wizard;
			Page = page;
			Comparison = dataComparison;
			Messages = messageService;
		}

		/// <summary>
		/// Describes and maps the sides (a reset maps again by default) and shows the objects; a
		/// failure is reported and leaves the page empty.
		/// </summary>
		public void StartMapping(bool reload, ResetMapType resetMapType)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (resetMapType != ResetMapType.None)
					Comparison.ClearMap();
				Comparison.Map();
				((DataComparisonWizard)ComparisonWizard).Controller.CompareOperations = CompareOperationType.None;
			}
			catch (Exception ex)
			{
				Comparison.ClearMap();
				ServiceManager.HandleException(this, ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			Page.ShowMapping(Comparison);
			UpdateToolbar();
		}

		protected virtual void UpdateToolbar()
		{
			Page.EnableToolBarButton(DataComparisonMappingPage.CmdCheckAll, !Comparison.IsRunning);
			Page.EnableToolBarButton(DataComparisonMappingPage.CmdUncheckAll, !Comparison.IsRunning);
		}

		/// <summary>
		/// A dialog of the provider's compare parts.
		/// </summary>
		protected T CreateForm<T>()
		{
			return container.Resolve<T>();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		public virtual void Dispose(bool disposing)
		{
		}
	}
}
