using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.Shell;
using System;

namespace Devart.SytaTor.DbObjectModels.Controllers.PostgreSql
{
  /// <summary>
  /// Represents generator helper.
  /// </summary>
  public class PgSqlDmlGeneratorHelper : DmlGeneratorHelper
  {
    /// <summary>
    /// Forms the column type.
    /// </summary>
    /// <param name="forSource">if set to <c>true</c> [for source].</param>
    /// <param name="forSynchronization">if set to <c>true</c> [for synchronization].</param>
    /// <param name="sourceType">Type of the source.</param>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="options">The options.</param>
    /// <returns>The column type.</returns>
    public override DataTypeModel FormColumnType(bool forSource, bool forSynchronization, DataTypeModel sourceType, DataTypeModel targetType, IOptionGroup options)
    {
      return base.FormColumnType(forSource, forSynchronization, sourceType, targetType, options);
    }
  }
}
