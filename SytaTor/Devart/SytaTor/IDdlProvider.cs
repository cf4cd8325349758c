using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Writes the DDL statement of a script action.
	/// </summary>
	public interface IDdlProvider
	{
		string GenerateDdl(IScriptAction action, IOptionGroup options, IServerInformation serverInfo);
	}
}
