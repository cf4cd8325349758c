namespace Devart.Shell
{
	/// <summary>
	/// The modules are about to be unloaded.
	/// </summary>
	public delegate void ModulesUnloadingEventHandler();
}
