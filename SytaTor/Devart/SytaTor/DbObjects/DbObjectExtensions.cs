namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// Describing a database object: the objects a connection reads from its server (DbObject)
	/// read their parts on demand; others are described already.
	/// </summary>
	public static class DbObjectExtensions
	{
		public static void PartialDescribe(this IDbObject dbObject, bool force, params string[] parts)
		{
			DbObject serverObject = dbObject as DbObject;
			if (serverObject != null)
				serverObject.PartialDescribe(force, parts);
		}
	}
}
