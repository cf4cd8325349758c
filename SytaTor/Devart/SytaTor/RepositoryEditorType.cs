namespace Devart.SytaTor
{
	/// <summary>
	/// The kinds of cell editor a grid gives a column or a parameter.
	/// </summary>
	public enum RepositoryEditorType
	{
		BuiltIn,
		Text,
		TextBox,
		TextEdit,
		Memo,
		CheckBox,
		SpinEdit,
		Date,
		Time,
		ByteArray,
		BitArrayEdit
	}
}
