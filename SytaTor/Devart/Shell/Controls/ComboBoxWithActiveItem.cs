using DevExpress.XtraEditors;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A combo box whose list is filled once (Initialized) and that may be left empty
	/// (CanBeEmpty).
	/// </summary>
	public class ComboBoxWithActiveItem : ComboBoxEdit
	{
		public bool CanBeEmpty { get; set; }

		/// <summary>
		/// The list holds its items; a combo that fills its list on demand clears this to fill it
		/// again.
		/// </summary>
		public bool Initialized { get; set; }
	}
}
