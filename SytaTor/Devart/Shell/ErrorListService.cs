using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.Shell
{
	/// <summary>
	/// Keeps the Error List's errors; its window shows them. A removed error is told to its
	/// provider.
	/// </summary>
	internal sealed class ErrorListService : IErrorListService
	{
		internal static readonly Guid WindowId = new Guid("{B0D3D6C9-8E43-4C63-9B2F-0B1B3B5A1C30}");

		readonly List<IError> errors = new List<IError>();

		/// <summary>
		/// The list changed, or an error is to be selected (the error; null for a change).
		/// </summary>
		internal event Action<IError> Changed;

		public int Count
		{
			get { lock (errors) return errors.Count; }
		}

		public IError this[int index]
		{
			get { lock (errors) return errors[index]; }
		}

		public IToolWindow Window
		{
			get { return ServiceManager.Windows.FindToolWindow(WindowId); }
		}

		public void Add(IError error)
		{
			lock (errors)
				errors.Add(error);
			OnChanged(null);
		}

		public void RemoveError(IError error)
		{
			Remove(e => e == error);
		}

		public void RemoveErrors(string moniker)
		{
			Remove(e => e.Moniker == moniker);
		}

		public void RemoveErrors(IErrorProvider errorProvider)
		{
			Remove(e => e.ErrorProvider == errorProvider);
		}

		void Remove(Func<IError, bool> match)
		{
			IError[] removed;
			lock (errors)
			{
				removed = errors.Where(match).ToArray();
				errors.RemoveAll(e => removed.Contains(e));
			}
			foreach (IError error in removed)
				if (error.ErrorProvider != null)
					error.ErrorProvider.OnRemoveError(error);
			if (removed.Length > 0)
				OnChanged(null);
		}

		public void SelectError(IError error)
		{
			OnChanged(error);
		}

		void OnChanged(IError selected)
		{
			if (Changed == null)
				return;
			if (ServiceManager.MarshalingControl.InvokeRequired)
				ServiceManager.MarshalingControl.BeginInvoke(Changed, selected);
			else
				Changed(selected);
		}
	}
}
