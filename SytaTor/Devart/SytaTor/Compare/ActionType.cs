namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The action types the synchronization hands the action provider, as numbers (see
	/// ScriptActionType).
	/// </summary>
	public static class ActionType
	{
		public const int EnableDmlTrigger = (int)ScriptActionType.EnableTrigger;
		public const int DisableDmlTrigger = (int)ScriptActionType.DisableTrigger;
		public const int EnableDmlTriggers = (int)ScriptActionType.EnableAllTriggers;
		public const int DisableDmlTriggers = (int)ScriptActionType.DisableAllTriggers;
	}
}
