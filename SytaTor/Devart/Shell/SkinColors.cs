namespace Devart.Shell
{
	/// <summary>
	/// The colours of a visual style (IVisualStyleService.GetColor).
	/// </summary>
	public enum SkinColors
	{
		WindowColor,
		TextDisabled,
		TextHighLight,
		BorderColor,
		HeaderColor,
		HighlightColor,
		DXBackStageBorderColor,
		DXBackStageSeparatorColor,
		DXBackStageTextColor,
		DXBackStageTabShadowColor
	}
}
