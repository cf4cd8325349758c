/*
 * Shows the wait cursor while Start calls outnumber Stop calls; only the outermost pair switches
 * it, and an extra Stop is ignored.
 */
using System.Windows.Forms;

namespace Devart.Shell
{
	internal sealed class WaitService : IWaitService
	{
		int depth;

		public void Start()
		{
			if (depth++ == 0)
				Cursor.Current = Cursors.WaitCursor;
		}

		public void Stop()
		{
			if (depth > 0 && --depth == 0)
				Cursor.Current = Cursors.Default;
		}
	}
}
