using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor
{
	/// <summary>
	/// Makes the script actions for an object model: one action of a given type, or the actions
	/// that create or drop it.
	/// </summary>
	public interface IActionProvider
	{
		IScriptAction GenerateAction(int actionType, IDbObjectModel model, IOptionGroup options, IServerInformation serverInfo);
		IList<IScriptAction> GenerateCreateActions(IDbObjectModel model, IOptionGroup options, IServerInformation serverInfo);
		IList<IScriptAction> GenerateDropActions(IDbObjectModel model, IOptionGroup options, IServerInformation serverInfo);
	}
}
