namespace Devart.Shell.Wizards
{
	/// <summary>
	/// The steps of a wizard as the user meets them, one per kind of page; a wizard names the step
	/// of each of its pages.
	/// </summary>
	public enum UISequenceSteps
	{
		None,
		PageExecuteScriptFile,
		PageProgress,
		PageFinish
	}
}
