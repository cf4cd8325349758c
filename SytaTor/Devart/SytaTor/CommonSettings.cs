/*
 * Declares shared enumerations for SQL clause kinds, target database providers, host environments
 * and timing modes; ClauseType and TargetDBProvider include None.
 */
using System.Windows.Forms;
using Devart.Shell.Utils.Ini;

namespace Devart.SytaTor
{
  public enum ClauseType {Select, Insert, Update, Delete, Where, OrderBy, None}
  public enum TargetDBProvider { None, MySQL, Oracle, MSSQL }
  public enum TargetIde { Studio, VS8, VS9, BDS5, BDS6, QueryBuilder, DataCompare, SchemaCompare }
  public enum TimingMode {Execute,Fetch}
}
