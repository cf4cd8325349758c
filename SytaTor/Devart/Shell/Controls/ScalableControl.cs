using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A user control laid out for one font that scales with the font it is shown in.
	/// </summary>
	public class ScalableControl : UserControl
	{
		public ScalableControl()
		{
			AutoScaleMode = AutoScaleMode.Font;
		}

		/// <summary>
		/// Lays out the controls for the control's size; called on each resize.
		/// </summary>
		protected virtual void AdjustControls()
		{
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			AdjustControls();
		}
	}
}
