/*
 * Contract for a form that creates a connection for a provider GUID or edits one by reference.
 */
using System;

namespace Devart.SytaTor
{
	public interface IDataConnectionEditorForm{
		IDataConnection CreateConnection(System.Guid targetProvider);
		bool ModifyConnection(ref IDataConnection connection);
	}
}
