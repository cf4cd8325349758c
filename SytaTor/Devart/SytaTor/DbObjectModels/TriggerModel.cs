namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A trigger, defined by its CREATE TRIGGER text; Target refers to the table or view it fires on.
	/// </summary>
	public class TriggerModel : SourceObjectModel
	{
		private bool enabled = true;

		public TriggerModel(ObjectModelName modelName, ILocation location)
			: base(modelName, DbObjectType.Trigger, location)
		{
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public IDbObjectReference Target
		{
			get { return references["TargetObject"]; }
			set { references["TargetObject"] = value; }
		}
	}
}
