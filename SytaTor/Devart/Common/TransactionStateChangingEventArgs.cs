/*
 * Event data carrying one TransactionAction, assigned once in the constructor and private to set.
 */
using System;

namespace Devart.Common
{
	public class TransactionStateChangingEventArgs : EventArgs
	{
		public TransactionStateChangingEventArgs(TransactionAction action)
		{
			Action = action;
		}

		public TransactionAction Action { get; private set; }
	}
}
