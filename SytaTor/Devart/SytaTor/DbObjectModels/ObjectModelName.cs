using System.Collections.Specialized;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// The name of an object model as its parts, outermost first (Database, Schema, Table,
	/// Column), each under the kind it names. The converter quotes names for SQL text.
	/// </summary>
	public class ObjectModelName
	{
		private readonly NameValueCollection parts = new NameValueCollection();
		private readonly ISchemaObjectNameConverter converter;

		public ObjectModelName()
		{
		}

		public ObjectModelName(ISchemaObjectNameConverter converter)
		{
			this.converter = converter;
		}

		public NameValueCollection Parts
		{
			get { return parts; }
		}

		/// <summary>
		/// The last part: the object's own name.
		/// </summary>
		public string Name
		{
			get { return parts.Count > 0 ? parts[parts.Count - 1] : null; }
		}

		public string ValidName
		{
			get { return converter != null ? converter.Validate(Name, ValidateOptions.QuotedIfRequired) : Name; }
		}

		/// <summary>
		/// The name as SQL text refers to the object in its database: every part but the
		/// database, quoted where needed.
		/// </summary>
		public string ValidFullName
		{
			get
			{
				NameValueCollection local = new NameValueCollection();
				for (int i = 0; i < parts.Count; i++)
					if (parts.GetKey(i) != "Database")
						local.Add(parts.GetKey(i), parts[i]);
				return converter != null ? converter.GenerateFullName(local, true) : string.Join(".", local.AllKeys.Select(k => local[k]));
			}
		}
	}
}
