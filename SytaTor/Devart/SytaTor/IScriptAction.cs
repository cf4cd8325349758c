using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor
{
	/// <summary>
	/// One step of a DDL script: an action on an object model.
	/// </summary>
	public interface IScriptAction
	{
		ScriptActionType Type { get; }
		IDbObjectModel Model { get; }
	}
}
