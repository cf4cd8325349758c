using System;

namespace Devart.Shell
{
	/// <summary>
	/// An error of a hierarchy's background refresh, at a node (null: the whole tree).
	/// </summary>
	public class HierarchyAsyncErrorEventArgs : AsyncExceptionEventArgs
	{
		public HierarchyAsyncErrorEventArgs(INode node, Exception exception, bool handled, object state)
			: base(exception)
		{
			Node = node;
			Handled = handled;
			State = state;
		}

		public INode Node { get; private set; }

		public bool Handled { get; set; }

		public object State { get; private set; }
	}
}
