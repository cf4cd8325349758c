using System;
using System.Collections.Generic;
using Devart.SytaTor.Repository.Obsolete;

namespace Devart.SytaTor.LanguageService.StatementExpressions
{
	/// <summary>
	/// The functions a dialect's expressions may call, by name in any case.
	/// </summary>
	public abstract class Functions
	{
		protected readonly HashSet<string> functions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		protected void FillFunctions(IDeclarationList declarations)
		{
			functions.UnionWith(declarations);
		}
	}
}
