/*
 * Adapts the generic describer to SQL Server. The root object is the database that FindDatabase
 * locates by ownerName with the current command, ConstraintDetails uses single-object criteria,
 * and objects of type "Function", matched case-insensitively, count as having volatile info.
 */
using Devart.SytaTor;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Devart.SytaTor.DbObjects.Sql
{
  public class SqlDescriber : DbObjectDescriber
  {
    public SqlDescriber()
    {
    }

    protected override IDbObject GetRootObject(string groupName, string ownerName)
    {
      return base.ConnectionSupport.FindDatabase(ownerName, this.Command);
    }

    protected override IEnumerable<IDbObject[]> GetCriteria(string objectType, string groupName, IList<IDbObject> list, bool divideCriteria)
    {
      if (groupName == "ConstraintDetails")
        return this.GetCriteriaSingle(list, new IDbObject[1]);
      return base.GetCriteria(objectType, groupName, list, divideCriteria);
    }

    protected override bool IsInfoVolatile(string dbObjectType)
    {
      if (string.Compare(dbObjectType, "Function", StringComparison.OrdinalIgnoreCase) == 0)
        return true;
      return false;
    }
  }
}
