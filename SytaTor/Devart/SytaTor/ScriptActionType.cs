namespace Devart.SytaTor
{
	/// <summary>
	/// What a script action does to its object. The numbers are those of the compare's action
	/// types (1 create, 2 drop, then enabling and disabling one trigger and all of a table's), which
	/// it hands to the action provider as numbers.
	/// </summary>
	public enum ScriptActionType
	{
		Create = 1,
		DropScript = 2,
		EnableTrigger = 3,
		DisableTrigger = 4,
		EnableAllTriggers = 5,
		DisableAllTriggers = 6
	}
}
