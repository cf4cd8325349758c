/*
 * Appends a FILESTREAM_ON clause naming the FILESTREAM filegroup, or else the FILESTREAM partition
 * scheme. Nothing is appended when both are empty.
 */
using System.Text;
using Devart.SytaTor.MsSql;

namespace Devart.SytaTor.DbObjects.Sql
{
	partial class SqlTable
	{
		private void AppendFilestreamStatement(StringBuilder sb)
		{
			if (!string.IsNullOrEmpty(this.t) || !string.IsNullOrEmpty(this.v))
			{
				sb.AppendFormat("\r\nFILESTREAM_ON {0}", string.IsNullOrEmpty(this.t) ?
					SqlNameConverter.Instance.Validate(this.v) : SqlNameConverter.Instance.Validate(this.t));
			}
		}
	}
}
