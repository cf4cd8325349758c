using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository
{
	/// <summary>
	/// A repository over a list of object models, which it finds by the values of their name
	/// parts (database, schema, table, ...) and their type.
	/// </summary>
	public class ObjectRepository : IObjectRepository
	{
		private readonly Dictionary<string, List<IDbObjectModel>> models = new Dictionary<string, List<IDbObjectModel>>();

		public ObjectRepository(IEnumerable<IDbObjectModel> models)
		{
			foreach (IDbObjectModel model in models)
			{
				if (model.ModelName.Parts.Count == 0)
					continue;
				string key = Key(model.ModelName.Parts.AllKeys.Select(k => model.ModelName.Parts[k]));
				List<IDbObjectModel> list;
				if (!this.models.TryGetValue(key, out list))
					this.models[key] = list = new List<IDbObjectModel>();
				list.Add(model);
			}
		}

		public IDbObjectModel Resolve(IDbObjectReference reference)
		{
			if (reference == null || reference.Type == null)
				return null;
			IList<string> names = reference.GetFullName();
			List<IDbObjectModel> list;
			if (names.Any(n => n == null) || !models.TryGetValue(Key(names), out list))
				return null;
			return list.FirstOrDefault(m => (m.Type & reference.Type) != 0);
		}

		private static string Key(IEnumerable<string> names)
		{
			return string.Join("\0", names);
		}
	}
}
