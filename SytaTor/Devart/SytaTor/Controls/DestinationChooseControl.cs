using System;
using System.Windows.Forms;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// One side (source or target) of a comparison with its caption: the database the user
	/// chooses.
	/// </summary>
	public class DestinationChooseControl : GroupBox
	{
		public DestinationChooseControl(string caption, Guid provider)
		{
			Text = caption;
			Destination = new DatabaseDestinationControl(provider) { Dock = DockStyle.Fill };
			Controls.Add(Destination);
			Height = 90;
		}

		public DatabaseDestinationControl Destination { get; private set; }

		public IDestination CurrentDestination
		{
			get { return Destination; }
		}
	}
}
