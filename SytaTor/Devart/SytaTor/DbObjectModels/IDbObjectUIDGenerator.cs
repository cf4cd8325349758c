using System.Collections.Specialized;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// Makes the UID of an object model from its name parts.
	/// </summary>
	public interface IDbObjectUIDGenerator
	{
		string Generate(NameValueCollection names);
	}
}
