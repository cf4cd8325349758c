using System;
using System.Threading;

namespace Devart.Shell
{
	/// <summary>
	/// A piece of work run by DoWork on a worker thread (Start) or on the calling thread (Invoke,
	/// Start(true)); OnStart may refuse to start it. When it ends, Done is raised, then Completed,
	/// Canceled or Failed. A run on the calling thread throws its exception on to the caller.
	/// </summary>
	public abstract class AsyncOperation : IAsyncOperation
	{
		protected string name;
		/// <summary>The work runs on the calling thread.</summary>
		protected bool inCurrentThread;
		volatile bool isDone = true;
		volatile bool cancelRequested;
		bool canceled;

		public event EventHandler<AsyncOperationEventArgs> Done;
		public event EventHandler<AsyncOperationEventArgs> Completed;
		public event EventHandler<AsyncOperationEventArgs> Canceled;
		public event EventHandler<AsyncExceptionEventArgs> Failed;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public bool IsDone
		{
			get { return isDone; }
		}

		public bool CancelRequested
		{
			get { return cancelRequested; }
		}

		protected abstract void DoWork();

		/// <summary>
		/// Prepares the run; false keeps it from starting.
		/// </summary>
		protected virtual bool OnStart()
		{
			return true;
		}

		public void Start()
		{
			Start(false);
		}

		public void Invoke()
		{
			Start(true);
		}

		public virtual void Start(bool inCurrentThread)
		{
			lock (this)
			{
				if (!isDone)
					throw new AlreadyRunningException();
				this.inCurrentThread = inCurrentThread;
				cancelRequested = false;
				canceled = false;
				BeforeStart();
				isDone = false;
			}
			// Outside the lock: OnStart may wait for the main thread, which may be asking for it.
			if (!OnStart())
			{
				isDone = true;
				return;
			}
			if (inCurrentThread)
				Run();
			else
				new Thread(() => Run()) { IsBackground = true, Name = GetType().Name }.Start();
		}

		/// <summary>
		/// Called as a run starts, before OnStart.
		/// </summary>
		protected virtual void BeforeStart()
		{
		}

		void Run()
		{
			Exception error = null;
			try
			{
				DoWork();
			}
			catch (Exception ex)
			{
				error = ex;
			}
			isDone = true;
			OnDone(new AsyncOperationEventArgs(this));
			if (error is OperationAbortedException || canceled || (cancelRequested && error == null))
				OnCanceled(new AsyncOperationEventArgs(this));
			else if (error != null)
				OnFailed(new AsyncExceptionEventArgs(this, error));
			else
				OnCompleted(new AsyncOperationEventArgs(this));
			if (error != null && inCurrentThread)
				throw error is OperationAbortedException ? new OperationAbortedException() : error;
		}

		/// <summary>
		/// Asks the work to stop; it stops at its next check of CancelRequested.
		/// </summary>
		public void Cancel()
		{
			lock (this)
			{
				if (isDone)
					return;
				cancelRequested = true;
				DoCancel();
			}
		}

		/// <summary>
		/// Stops what the work waits on; called by Cancel.
		/// </summary>
		protected virtual void DoCancel()
		{
			cancelRequested = true;
		}

		/// <summary>
		/// The work has stopped on a cancel: the run ends as canceled.
		/// </summary>
		protected void AcknowledgeCancel()
		{
			canceled = true;
		}

		/// <summary>
		/// Calls the handler where the operation's events are handled.
		/// </summary>
		protected virtual void Fire(Delegate handler, params object[] args)
		{
			if (handler != null)
				handler.DynamicInvoke(args);
		}

		protected virtual void OnDone(AsyncOperationEventArgs e)
		{
			Fire(Done, this, e);
		}

		protected virtual void OnCompleted(AsyncOperationEventArgs e)
		{
			Fire(Completed, this, e);
		}

		protected virtual void OnCanceled(AsyncOperationEventArgs e)
		{
			Fire(Canceled, this, e);
		}

		protected virtual void OnFailed(AsyncExceptionEventArgs e)
		{
			Fire(Failed, this, e);
		}
	}
}
