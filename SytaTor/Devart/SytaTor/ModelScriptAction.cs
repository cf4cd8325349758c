using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor
{
	/// <summary>
	/// An action on an object model, its type given by number (see ScriptActionType).
	/// </summary>
	public class ModelScriptAction : IScriptAction
	{
		private readonly ScriptActionType type;
		private readonly IDbObjectModel model;

		public ModelScriptAction(int type, IDbObjectModel model)
		{
			this.type = (ScriptActionType)type;
			this.model = model;
		}

		public ScriptActionType Type
		{
			get { return type; }
		}

		public IDbObjectModel Model
		{
			get { return model; }
		}
	}
}
