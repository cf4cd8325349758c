using System;
using System.Data.Common;

namespace Devart.SytaTor
{
	/// <summary>
	/// The provider's part of the connect dialog: its controls show the connection string and
	/// give it back.
	/// </summary>
	public partial class ConnectFormBase
	{
		/// <summary>
		/// Shows the connection string of the builder in the controls.
		/// </summary>
		protected virtual void FillControls(DbConnectionStringBuilder builder)
		{
		}

		/// <summary>
		/// Puts what the controls hold into the builder.
		/// </summary>
		protected virtual void BuildConnectionString(DbConnectionStringBuilder builder)
		{
		}

		/// <summary>
		/// Moves the focus to the control where the user mends what made the open fail.
		/// </summary>
		protected virtual void AdjustFocusAfterError(Exception error)
		{
		}
	}
}
