/*
 * Asks for the server, user, password and database of a PostgreSQL connection. FillControls splits
 * a connection string into the four boxes and keeps the original; BuildConnectionString then
 * writes the edited boxes over that original, so every other setting survives. After a failed
 * connect, focus returns to the password.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Devart.SytaTor.PostgreSql
{
	/// <summary>
	/// The connect dialog of a PostgreSQL connection whose password is not saved: server, user,
	/// password and database; Connect opens the connection with them.
	/// </summary>
	internal class PgSqlConnectForm : ConnectFormBase
	{
		private readonly Label lbServerName = new Label();
		private readonly Label lbUser = new Label();
		private readonly Label lbPassword = new Label();
		private readonly Label lbDatabase = new Label();
		private readonly TextBox edServerName = new TextBox();
		private readonly TextBox edUser = new TextBox();
		private readonly TextBox edPassword = new TextBox();
		private readonly TextBox edDatabase = new TextBox();
		/// <summary>
		/// Set by FillControls; BuildConnectionString starts from it, so FillControls must run
		/// first.
		/// </summary>
		private string connectionString;

		public PgSqlConnectForm()
		{
			Text = PgSqlRes.PgSqlConnectForm_this_Text;
			btConnect.Text = PgSqlRes.PgSqlConnectForm_btConnect_Text;
			btCancel.Text = PgSqlRes.PgSqlConnectForm_btCancel_Text;
			AddRow(lbServerName, PgSqlRes.PgSqlConnectForm_lbServerName_Text, edServerName, 0);
			AddRow(lbUser, PgSqlRes.PgSqlConnectForm_lbUser_Text, edUser, 1);
			AddRow(lbPassword, PgSqlRes.PgSqlConnectForm_lbPassword_Text, edPassword, 2);
			AddRow(lbDatabase, PgSqlRes.PgSqlConnectForm_lbDatabase_Text, edDatabase, 3);
			edPassword.UseSystemPasswordChar = true;
			// The password box has focus when the dialog opens.
			ActiveControl = edPassword;
		}

		private void AddRow(Label label, string text, TextBox box, int row)
		{
			label.Text = text;
			label.AutoSize = true;
			// Rows are 32 pixels apart; row 2 puts its label at y 79 and its box at y 76, the box
			// 3 pixels higher.
			label.SetBounds(8, 15 + row * 32, 70, 16);
			box.SetBounds(84, 12 + row * 32, 145, 21);
			box.TabIndex = row;
			Controls.Add(label);
			Controls.Add(box);
		}

		protected override void FillControls(DbConnectionStringBuilder builder)
		{
			PgSqlConnectionStringBuilder pgBuilder = new PgSqlConnectionStringBuilder(builder.ConnectionString);
			connectionString = builder.ConnectionString;
			// The port shows only when it differs from the default, as in "db1:5433".
			edServerName.Text = pgBuilder.Port == PgSqlDataConnectionEditor.DefaultPort ? pgBuilder.Host : pgBuilder.Host + ":" + pgBuilder.Port;
			edUser.Text = pgBuilder.UserId;
			edPassword.Text = pgBuilder.Password;
			edDatabase.Text = pgBuilder.Database;
		}

		/// <summary>
		/// The connection string read at start with the entries over it; "host:port" names the port.
		/// </summary>
		protected override void BuildConnectionString(DbConnectionStringBuilder builder)
		{
			PgSqlConnectionStringBuilder pgBuilder = new PgSqlConnectionStringBuilder(connectionString);
			string host = edServerName.Text.Trim();
			int colon = host.LastIndexOf(':');
			int port;
			// "db1:5433" sets port 5433 and host "db1"; with no number after the last colon, or a
			// colon at position 0, the whole text stays the host and the port from the kept string
			// is reused.
			if (colon > 0 && int.TryParse(host.Substring(colon + 1), out port))
			{
				pgBuilder.Port = port;
				host = host.Substring(0, colon);
			}
			pgBuilder.Host = host;
			pgBuilder.UserId = edUser.Text;
			pgBuilder.Password = edPassword.Text;
			pgBuilder.Database = edDatabase.Text;
			builder.ConnectionString = pgBuilder.ConnectionString;
		}

		protected override void AdjustFocusAfterError(Exception error)
		{
			edPassword.Focus();
			edPassword.SelectAll();
		}
	}
}
