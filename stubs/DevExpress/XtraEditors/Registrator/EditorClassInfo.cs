// Stand-in for DevExpress.XtraEditors.Registrator (DevExpress WinForms), written from the program's
// callers: the registration of an editor (its control, settings, view info and painter types).
using System;
using System.Drawing;
using DevExpress.XtraEditors.Drawing;

namespace DevExpress.XtraEditors.Registrator
{
	public class EditorClassInfo
	{
		public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType,
			BaseEditPainter painter, bool designTimeVisible)
			: this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, null)
		{
		}

		public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType,
			BaseEditPainter painter, bool designTimeVisible, Image image)
		{
			Name = name;
			EditorType = editorType;
			PropertiesType = propertiesType;
			ViewInfoType = viewInfoType;
			Painter = painter;
			DesignTimeVisible = designTimeVisible;
			Image = image;
		}

		public string Name { get; private set; }
		public Type EditorType { get; private set; }
		public Type PropertiesType { get; private set; }
		public Type ViewInfoType { get; private set; }
		public BaseEditPainter Painter { get; private set; }
		public bool DesignTimeVisible { get; private set; }
		public Image Image { get; private set; }
	}
}
