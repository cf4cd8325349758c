// Stand-in for DevExpress.XtraEditors.Drawing (DevExpress WinForms), written from the program's
// callers, which only name painters in editor registrations (EditorClassInfo).
namespace DevExpress.XtraEditors.Drawing
{
	public class BaseEditPainter
	{
	}

	public class TextEditPainter : BaseEditPainter
	{
	}

	public class ButtonEditPainter : TextEditPainter
	{
	}
}
