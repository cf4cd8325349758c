using System;
using System.Collections.Generic;

namespace Devart.Shell
{
	/// <summary>
	/// The files the user opened or saved last, the latest first, kept across runs.
	/// </summary>
	public interface IRecentFileProvider
	{
		IEnumerable<string> RecentFiles { get; }

		event EventHandler ListChanged;
	}
}
