/*
 * Editor class info for PostgreSQL large-object editors; when the editor type is the bit-array
 * editor, it installs a BitArrayLob so bit values are held as strings.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Drawing;
using BitArrayEditors;
using BitArrayLobData;

namespace Devart.SytaTor.PostgreSql
{
	public class PgSqlLobEditorClassInfo : LobEditorClassInfo
	{
		public PgSqlLobEditorClassInfo(string name, Type editorType, Type repositoryType, Type viewInfoType, 
			BaseEditPainter painter, bool designTimeVisible, Image image)
			: base(name, editorType, repositoryType, viewInfoType, painter, designTimeVisible, image)
		{
			if (editorType == typeof(BitArrayEdit))
				this.LobData = new BitArrayLob(editorType);
		}
	}
}
