using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Devart.SytaTor
{
	/// <summary>
	/// Settings of a LOB editor: the value is not typed in the cell but edited in a window
	/// that the button opens; bytes show as hex. Edited values are what the provider stores.
	/// </summary>
	public class RepositoryItemLobEdit : RepositoryItemButtonEdit
	{
		public RepositoryItemLobEdit()
		{
			TextEditStyle = TextEditStyles.DisableTextEditor;
		}

		public virtual object ConvertToProviderValue(object value)
		{
			return value;
		}

		public override string GetDisplayText(FormatInfo formatInfo, object editValue)
		{
			if (editValue is byte[])
			{
				Lob lob = new Lob(true);
				lob.Value = editValue;
				return lob.Text;
			}
			return base.GetDisplayText(formatInfo, editValue);
		}
	}
}
