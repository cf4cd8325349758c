/*
 * Cloneable PostgreSQL constraint model with deferral flags, a target index reference, definition
 * text, and column references that this interface lets callers read but not replace.
 */
using Devart.SytaTor;
using System;
using System.Collections.Generic;
using Devart.SytaTor.DbObjectModels;
namespace Devart.SytaTor.DbObjectModels.PostgreSql {
	public interface IPgSqlConstraintPropertyProvider : IDbObjectModel, ICloneable {
		bool Deferred { get; set; }
		bool Deferrable { get; set; }
		IDbObjectReference TargetIndex { get; set; }
		IEnumerable<IDbObjectReference> Columns { get; }
		string DefinitionText { get; set; }
	}
}
