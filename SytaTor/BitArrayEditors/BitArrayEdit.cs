/*
 * Editor control for bit-array columns; returning the shared bit-array class info ties it to the
 * matching repository item, view info and painter.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using Devart.SytaTor;
using Devart.SytaTor.PostgreSql;

namespace BitArrayEditors
{
	internal class BitArrayEdit : LobEdit
	{
		protected override EditorClassInfo EditorClassInfo
		{
			get { return PgSqlLobEditInfo.BitArrayInfo; }
		}
	}
}
