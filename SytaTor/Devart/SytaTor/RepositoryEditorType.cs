namespace Devart.SytaTor
{
	/// <summary>
	/// The kinds of editor that the data editor and the parameters grid ask a dialect for.
	/// </summary>
	public enum RepositoryEditorType
	{
		/// <summary>The dialect's own editor for the column's type.</summary>
		BuiltIn,
		TextBox,
		TextEdit,
		Text,
		Memo,
		CheckBox,
		SpinEdit,
		Date,
		Time,
		ByteArray,
		BitArrayEdit
	}
}
