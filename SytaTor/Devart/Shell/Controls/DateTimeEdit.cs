using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Date editor that shows and takes the time as well (RepositoryItemDateTimeEdit).
	/// </summary>
	public class DateTimeEdit : DateEdit
	{
		protected override RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItemDateTimeEdit();
		}
	}
}
