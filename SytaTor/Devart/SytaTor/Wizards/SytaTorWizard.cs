using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Utils;
using Devart.Shell.Wizard;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.Wizards
{
	/// <summary>
	/// The program's wizard: the pages it registers (made by reflection through their IWizard
	/// constructor when first shown), the user going through the input pages with Back and Next,
	/// then the action button (actionText) that checks them and runs DoExecuteInternal: on a worker
	/// thread behind the ProgressPage when one is registered (Cancel aborts it), else at once; then
	/// the FinishPage, when registered, or the wizard closes.
	/// </summary>
	public class SytaTorWizard : IWizard
	{
		sealed class PageInfo
		{
			public Type Type;
			public string Id, Caption, Description, HelpKeyword;
			public WizardPage Page;
		}

		readonly List<PageInfo> pages = new List<PageInfo>();
		WizardForm form;
		int current = -1;
		bool executed;
		volatile bool executing;

		/// <summary>
		/// The text of the button that runs the wizard's work.
		/// </summary>
		protected string actionText;

		/// <summary>
		/// Back and Next are shown; a wizard of one input page hides them.
		/// </summary>
		protected bool needsNavigationButtons = true;

		public SytaTorWizard()
		{
			Name = GetType().Name;
		}

		public string Name { get; set; }

		public string Caption { get; set; }

		protected virtual string WizardCaption
		{
			get { return Caption; }
		}

		public Guid Provider { get; set; }

		public IDataConnectionSupport ConnectionSupport { get; set; }

		public bool CanCheckTransaction { get; set; }

		/// <summary>
		/// Added to the size the window's pages need, for pages whose texts are longer.
		/// </summary>
		public Point MinimalSizeCorrection { get; set; }

		public IWin32Window Window
		{
			get { return (IWin32Window)form ?? (ServiceManager.Windows == null ? null : ServiceManager.Windows.DialogOwner); }
		}

		public string CurrentPageId
		{
			get { return current < 0 ? null : pages[current].Id; }
		}

		public bool Aborted { get; private set; }

		public event EventHandler<WizardProgressEventArgs> Progress;

		public string HelpKeyword
		{
			get { return current < 0 ? null : pages[current].HelpKeyword; }
		}

		protected virtual void RegisterPages()
		{
		}

		protected void RegisterPage(Type pageType, string pageId, string caption, string description, string helpKeyword)
		{
			pages.Add(new PageInfo { Type = pageType, Id = pageId, Caption = caption, Description = description, HelpKeyword = helpKeyword });
		}

		/// <summary>
		/// The wizard's work; on the worker thread when a progress page is registered.
		/// </summary>
		protected virtual void DoExecuteInternal()
		{
		}

		protected void OnProgress(WizardProgressEventArgs e)
		{
			if (Progress != null)
				Progress(this, e);
		}

		protected virtual bool IsPageValid(string pageId)
		{
			PageInfo info = pages.Find(p => p.Id == pageId);
			return info == null || info.Page == null || info.Page.CanContinue;
		}

		/// <summary>
		/// Every input page that was shown is valid.
		/// </summary>
		protected virtual bool IsWizardValid()
		{
			foreach (PageInfo info in pages)
				if (IsInput(info) && info.Page != null && !IsPageValid(info.Id))
					return false;
			return true;
		}

		/// <summary>
		/// Whether the user may go from one page to another; not back once the work has run.
		/// </summary>
		protected virtual bool CanShowPage(bool forward, string currentPageId, string candidateId)
		{
			return forward || !executed;
		}

		protected virtual UISequenceSteps GetUISequenceStep(string pageId)
		{
			return UISequenceSteps.None;
		}

		/// <summary>
		/// Ends the program when its evaluation has ended.
		/// </summary>
		protected void ValidateLaysense(Guid provider)
		{
			ILaysenseInfo laysense = ServiceManager.Shell.ProductInfo as ILaysenseInfo;
			if (laysense != null)
				laysense.ValidateLaysense(-1);
		}

		/// <summary>
		/// Cancel: while the work runs it stops at its next check; otherwise the wizard closes.
		/// </summary>
		public virtual void Abort()
		{
			Aborted = true;
			if (!executing && form != null)
				form.DialogResult = DialogResult.Cancel;
		}

		public virtual bool IsPropertySupported(string propertyName)
		{
			return false;
		}

		public virtual object GetProperty(string propertyName)
		{
			return null;
		}

		public virtual void SetProperty(string propertyName, object value)
		{
		}

		public void Execute()
		{
			pages.Clear();
			RegisterPages();
			executed = Aborted = false;
			current = -1;
			using (form = new WizardForm(this, WizardCaption, needsNavigationButtons))
			{
				form.MinimumSize = new Size(form.MinimumSize.Width + MinimalSizeCorrection.X, form.MinimumSize.Height + MinimalSizeCorrection.Y);
				Go(NextInput(-1, true));
				form.ShowDialog(ServiceManager.Windows == null ? null : ServiceManager.Windows.DialogOwner);
			}
			form = null;
			foreach (PageInfo info in pages)
				if (info.Page != null)
					info.Page.Dispose();
		}

		static bool IsInput(PageInfo info)
		{
			return !typeof(ProgressPage).IsAssignableFrom(info.Type) && !typeof(FinishPage).IsAssignableFrom(info.Type);
		}

		int NextInput(int from, bool forward)
		{
			for (int i = from + (forward ? 1 : -1); i >= 0 && i < pages.Count; i += forward ? 1 : -1)
				if (IsInput(pages[i]) && CanShowPage(forward, CurrentPageId, pages[i].Id))
					return i;
			return -1;
		}

		void Go(int index)
		{
			if (index < 0)
				return;
			PageInfo info = pages[index];
			bool reload = info.Page != null;
			if (!reload)
			{
				info.Page = (WizardPage)Activator.CreateInstance(info.Type, this);
				info.Page.PageId = info.Id;
				info.Page.Caption = info.Caption;
				info.Page.Description = info.Description;
				info.Page.HelpKeyword = info.HelpKeyword;
			}
			current = index;
			Tracer.WriteInfoLine("Wizard {0}: page {1} ({2})", Name, info.Id, GetUISequenceStep(info.Id));
			form.ShowPage(info.Page);
			info.Page.LoadState(reload);
			UpdateButtons();
		}

		internal void UpdateButtons()
		{
			if (current < 0)
				return;
			PageInfo info = pages[current];
			bool input = IsInput(info);
			bool finish = typeof(FinishPage).IsAssignableFrom(info.Type);
			form.SetButtons(input && NextInput(current, false) >= 0, input && info.Page.CanContinue && NextInput(current, true) >= 0,
				finish ? GlossaryRes.FinishBtnText : actionText ?? GlossaryRes.FinishBtnText, finish || (input && info.Page.CanContinue), !finish);
		}

		internal void Back()
		{
			pages[current].Page.SaveState();
			Go(NextInput(current, false));
		}

		internal void Next()
		{
			pages[current].Page.SaveState();
			if (IsPageValid(CurrentPageId))
				Go(NextInput(current, true));
		}

		/// <summary>
		/// The action button: Finish closes the finish page; otherwise the pages are checked and
		/// the work runs.
		/// </summary>
		internal void Action()
		{
			if (typeof(FinishPage).IsAssignableFrom(pages[current].Type))
			{
				form.DialogResult = DialogResult.OK;
				return;
			}
			pages[current].Page.SaveState();
			if (!IsPageValid(CurrentPageId) || !IsWizardValid())
				return;
			int progress = pages.FindIndex(p => typeof(ProgressPage).IsAssignableFrom(p.Type));
			if (progress < 0)
			{
				try
				{
					DoExecuteInternal();
				}
				catch (Exception ex)
				{
					ServiceManager.HandleException(this, ex);
					return;
				}
				executed = true;
				Done();
				return;
			}
			executed = executing = true;
			Go(progress);
			Thread worker = new Thread(() =>
			{
				Exception error = null;
				try
				{
					DoExecuteInternal();
				}
				catch (Exception ex)
				{
					error = ex;
				}
				executing = false;
				form.BeginInvoke(new Action(() =>
				{
					if (error != null && !(error is OperationAbortedException))
						ServiceManager.HandleException(this, error);
					Done();
				}));
			});
			worker.IsBackground = true;
			worker.Start();
		}

		void Done()
		{
			int finish = pages.FindIndex(p => typeof(FinishPage).IsAssignableFrom(p.Type));
			if (finish >= 0)
				Go(finish);
			else
				form.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The window is closing: the work, while it runs, is aborted instead.
		/// </summary>
		internal bool CanClose()
		{
			if (!executing)
				return true;
			Abort();
			return false;
		}
	}
}
