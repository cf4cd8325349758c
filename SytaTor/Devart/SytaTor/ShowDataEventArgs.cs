using System;
using System.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// The result sets of a run, one table each.
	/// </summary>
	public class ShowDataEventArgs : EventArgs
	{
		public ShowDataEventArgs(DataSet dataSet)
		{
			DataSet = dataSet;
		}

		public DataSet DataSet { get; private set; }
	}
}
