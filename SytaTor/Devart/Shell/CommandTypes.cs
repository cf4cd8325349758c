namespace Devart.Shell
{
	/// <summary>
	/// What a command target did with an update or invoke request. Unchanged passes the request
	/// on to the next target.
	/// </summary>
	public enum CommandStatus
	{
		Unchanged,
		Valid,
		Enabled,
		Fail
	}

	/// <summary>
	/// How a command behaves where it is shown.
	/// </summary>
	[System.Flags]
	public enum CommandBehaviour
	{
		None = 0,
		Default = 0,
		DefaultCommand = 0,
		DoForFrame = 1,
		CheckableCommand = 2,
		AutoToggleCommand = 4,
		DisabledCommand = 8,
		CanRepeat = 16,
		DefaultItem = 32,
		DispalyTextOnCustomize = 64,
		NoKeyTracking = 128
	}

	public delegate void CommandHandler(ICommand command, ref CommandStatus status, object instance);
}
