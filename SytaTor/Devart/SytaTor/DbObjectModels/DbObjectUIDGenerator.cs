using System.Collections.Specialized;
using System.Text;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// The UID is each name part as Kind[name], joined by dots: Database[d].Schema[s].Table[t].
	/// The kind keeps apart objects of one name, such as a primary key and its index.
	/// </summary>
	public class DbObjectUIDGenerator : IDbObjectUIDGenerator
	{
		public string Generate(NameValueCollection names)
		{
			StringBuilder uid = new StringBuilder();
			for (int i = 0; i < names.Count; i++)
			{
				if (i > 0)
					uid.Append('.');
				uid.Append(names.GetKey(i)).Append('[').Append(names[i]).Append(']');
			}
			return uid.ToString();
		}
	}
}
