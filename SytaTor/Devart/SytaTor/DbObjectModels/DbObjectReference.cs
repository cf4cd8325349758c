using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A reference to an object model. Once resolved, its name is that of the object.
	/// </summary>
	public class DbObjectReference : IDbObjectReference
	{
		private IDbObjectModel obj;
		private string name;

		public IDbObjectModel Object
		{
			get { return obj; }
			set { obj = value; }
		}

		public DbObjectType Type { get; set; }

		public string Name
		{
			get { return name ?? (obj != null ? obj.Name : null); }
			set { name = value; }
		}

		public string Description { get; set; }

		public IDbObjectReference Parent { get; set; }

		public IList<string> GetFullName()
		{
			List<string> names = Parent != null ? new List<string>(Parent.GetFullName()) : new List<string>();
			names.Add(Name);
			return names;
		}
	}
}
