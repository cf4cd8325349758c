// Stand-in for DevExpress.XtraEditors.ViewInfo (DevExpress WinForms), written from the program's
// callers, which only name view info types in editor registrations (EditorClassInfo).
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
	public class BaseEditViewInfo
	{
		public BaseEditViewInfo(RepositoryItem item)
		{
			Item = item;
		}

		/// <summary>The settings of the editor this view info lays out.</summary>
		public RepositoryItem Item { get; private set; }
	}

	public class TextEditViewInfo : BaseEditViewInfo
	{
		public TextEditViewInfo(RepositoryItem item) : base(item) { }
	}

	public class ButtonEditViewInfo : TextEditViewInfo
	{
		public ButtonEditViewInfo(RepositoryItem item) : base(item) { }
	}

	public class DateEditViewInfo : ButtonEditViewInfo
	{
		public DateEditViewInfo(RepositoryItem item) : base(item) { }
	}
}
