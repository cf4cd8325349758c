using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// Makes a provider's cell editors (DevExpress repository items) by kind and column type.
	/// </summary>
	public interface IRepositoryItemFactory
	{
		object CreateRepositoryEditor(RepositoryEditorType editorType, Type columnType);
	}
}
