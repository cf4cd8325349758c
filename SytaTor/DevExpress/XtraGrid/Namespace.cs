// The namespace of DevExpress.XtraGrid (DevExpress WinForms) that 003's DataObjectsView imports; it
// uses no type of it, so it is declared empty.
namespace DevExpress.XtraGrid
{
}
