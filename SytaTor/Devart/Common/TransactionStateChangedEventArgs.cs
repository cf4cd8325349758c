/*
 * Event data holding one TransactionAction, set by the constructor and read-only afterwards.
 */
using System;

namespace Devart.Common
{
	public class TransactionStateChangedEventArgs : EventArgs
	{
		public TransactionStateChangedEventArgs(TransactionAction action)
		{
			Action = action;
		}

		public TransactionAction Action { get; private set; }
	}
}
