using System;
using System.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;

namespace Devart.SytaTor
{
	/// <summary>
	/// Registration of a LOB editor with the LOB that holds its value while it is edited; a text
	/// LOB unless the dialect sets another.
	/// </summary>
	public class LobEditorClassInfo : EditorClassInfo
	{
		public LobEditorClassInfo(string name, Type editorType, Type repositoryType, Type viewInfoType,
			BaseEditPainter painter, bool designTimeVisible, Image image)
			: base(name, editorType, repositoryType, viewInfoType, painter, designTimeVisible, image)
		{
			LobData = new Lob(false);
		}

		public Lob LobData { get; protected set; }
	}
}
