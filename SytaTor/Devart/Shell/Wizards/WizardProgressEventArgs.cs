using System;

namespace Devart.Shell.Wizards
{
	/// <summary>
	/// How far a wizard's work has got: a percentage (0-100) and a line telling what it does.
	/// </summary>
	public class WizardProgressEventArgs : EventArgs
	{
		public WizardProgressEventArgs(int percent, string text)
		{
			Percent = percent;
			Text = text;
		}

		public int Percent { get; private set; }

		public string Text { get; private set; }
	}
}
