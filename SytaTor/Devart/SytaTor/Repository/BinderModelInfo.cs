using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// The model whose references a resolver is binding.
	/// </summary>
	public class BinderModelInfo
	{
		private readonly IDbObjectModel model;

		public BinderModelInfo(IDbObjectModel model)
		{
			this.model = model;
		}

		public IDbObjectModel Model
		{
			get { return model; }
		}
	}
}
