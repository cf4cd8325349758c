using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Writes INSERT, UPDATE, DELETE and SELECT statements of a dialect.
	/// </summary>
	public interface IDmlGenerator
	{
		IOptionGroup Options { get; set; }

		string GenerateInsert(DmlParameters dmlParams, IList<DmlColumnInfo> dmlValues);

		string GenerateUpdate(DmlParameters dmlParams, IList<DmlColumnInfo> dmlValues);

		string GenerateDelete(DmlParameters dmlParams, IList<DmlColumnInfo> dmlValues);

		string GenerateSelect(DmlParameters dmlParams, IList<DmlColumnInfo> dmlValues);
	}
}
