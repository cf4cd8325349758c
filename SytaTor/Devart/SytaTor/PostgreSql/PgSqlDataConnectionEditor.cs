/*
 * Provides the PostgreSQL page of a connection dialog, where three tabs of controls edit one
 * PgSqlConnectionStringBuilder that every method reads or writes. LoadProperties fills the builder
 * from an IDataConnection and copies it into the controls through GetProps. While it does so,
 * isLoading is raised so the resulting change events are not counted as edits. User edits then set
 * isPropsUpdated, raise Change and may regenerate the connection name. ApplyProps writes the
 * controls back into the builder, and ConnectionString and SaveProperties call it before the
 * builder is handed out or stored. SSL settings live in the nested PostgreProps object: the
 * Security tab edits it through data binding, and GetProps and ApplyProps copy it from and to the
 * builder.
 */
namespace Devart.SytaTor.PostgreSql
{
	#region Usings

	using System;
	using System.Data.Common;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Windows.Forms;

	using Devart.Data.PostgreSql;
	using Devart.SytaTor;
	using Devart.SytaTor.Controls;
	using Devart.SytaTor.UI.Interfaces;
	using Devart.Shell;
	using Devart.Shell.Common;
	using Devart.Shell.Common.Utils;
	using Devart.Shell.Controls;

	using DevExpress.XtraTab;
	using Microsoft.Win32;
	using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;

	#endregion Usings


	/// <summary>
	/// The host dialog drives this editor through LoadProperties, ConnectionString,
	/// OnConnectionStringChanged and SaveProperties, and it listens to Change to learn about edits.
	/// </summary>
	internal class PgSqlDataConnectionEditor : ScalableControl, IDataConnectionEditor
	{
		/// <summary>
		/// ApplyProps leaves this port out of the connection string, and the port spinner starts at
		/// it. The spinner allows values from 1 to 65535.
		/// </summary>
		internal const int DefaultPort = 5432;

		/// <summary>
		/// Holds recently used hosts. OnLoad reads it from the registry into the host combo, and
		/// SaveProperties adds the current host and writes the list back.
		/// </summary>
		private MruList mruHost = new MruList();
		private CategorySelectorControl categorySelectorControl;

		/// <summary>
		/// Holds the SSL state bound to the Security tab controls. GetProps copies it from the
		/// builder and ApplyProps copies it into the builder, so bound edits alone never change the
		/// builder.
		/// </summary>
		private PostgreProps psp = new PostgreProps();
		/// <summary>
		/// Working copy of the connection settings. ApplyProps, the timeout handlers and the
		/// Unicode handler write into it, and GetProps reads it back into the controls.
		/// ConnectionString returns this same instance.
		/// </summary>
		private PgSqlConnectionStringBuilder builder;
		/// <summary>
		/// Maps each top-level tab to its help keyword for HelpKeyword. A selected tab that is not
		/// in the map falls back to the General keyword.
		/// </summary>
		private Dictionary<XtraTabPage, string> linksMap;

		private IDataConnection dataConnection;
		/// <summary>
		/// True while the name should follow the connection settings. LoadProperties sets it from
		/// whether the stored name was generated, and edConnectionName_TextChanged sets it when the
		/// name box is emptied.
		/// </summary>
		private bool isNeedToGenerateName;
		/// <summary>
		/// Guard raised while code fills controls. The handlers return early while it is set, so
		/// programmatic changes do not set isPropsUpdated or isNameEdited and do not raise Change.
		/// </summary>
		private bool isLoading;
		/// <summary>
		/// TextChanged sets this on any user edit. When it is set, SaveProperties applies the
		/// controls and rewrites the display string.
		/// </summary>
		private bool isPropsUpdated;
		/// <summary>
		/// Set when the name may have changed. SaveProperties validates and assigns the name only
		/// when this is set.
		/// </summary>
		private bool isNameEdited;

		#region Designer fields

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraTab.XtraTabControl tcConnectionProps;
		private DevExpress.XtraTab.XtraTabPage tpGeneral;
		private DevExpress.XtraTab.XtraTabPage tpAdvanced;
		private DevExpress.XtraEditors.LabelControl lbDatabase;
		private DevExpress.XtraEditors.LabelControl lbServerName;
		private DevExpress.XtraEditors.LabelControl lbPort;
		private DevExpress.XtraEditors.TextEdit edPassword;
		private DevExpress.XtraEditors.LabelControl lbPassword;
		private DevExpress.XtraEditors.SpinEdit edPort;
		private DevExpress.XtraEditors.TextEdit edUser;
		private DevExpress.XtraEditors.LabelControl lbUser;
		private DevExpress.XtraEditors.LabelControl lbCaption;
		private DevExpress.XtraEditors.CheckEdit chkSavePassword;
		private DevExpress.XtraEditors.LabelControl lbConnectionName;
		private DevExpress.XtraEditors.TextEdit tbConnectionName;
		private Devart.Shell.Controls.ComboBoxWithActiveItem cbServerName;
		private Devart.SytaTor.Controls.DatabaseComboBox cbDatabase;
		private DevExpress.XtraEditors.CheckEdit chkShowAllDatabases;
		private DevExpress.XtraEditors.LabelControl lbExecTimeout;
		private DevExpress.XtraEditors.LabelControl lbExecSeconds;
		private DevExpress.XtraEditors.LabelControl lbConnectTimeout;
		private DevExpress.XtraEditors.LabelControl lbConnectSeconds;
		private DevExpress.XtraEditors.SpinEdit udExecTimeout;
		private DevExpress.XtraEditors.SpinEdit udConnectTimeout;
		private DevExpress.XtraEditors.CheckEdit chkUseUnicode;
		private DevExpress.XtraTab.XtraTabPage tpSecurity;
		private DevExpress.XtraEditors.CheckEdit ceUseSSL;
		private DevExpress.XtraTab.XtraTabControl tcGroupSecurity;
		private DevExpress.XtraTab.XtraTabPage tpSSLsettings;
		private DevExpress.XtraEditors.LabelControl lcCAlocation;
		private DevExpress.XtraEditors.TextEdit teListOfCiphers;
		private DevExpress.XtraEditors.ButtonEdit beCertificateAuthoritiesLocation;
		private DevExpress.XtraEditors.ButtonEdit bePrivateKeyLocation;
		private DevExpress.XtraEditors.LabelControl lcCertificateLocation;
		private DevExpress.XtraEditors.ButtonEdit beCertificateLocation;
		private DevExpress.XtraEditors.LabelControl lcPrivateKeyLocation;
		private DevExpress.XtraEditors.LabelControl lcCiphersToUse;

		#endregion Designer fields

		#region public PgSqlDataConnectionEditor()

		/// <summary>
		/// Creator PgSqlDataConnectionEditor class
		/// </summary>
		public PgSqlDataConnectionEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The resource captions replace the designer texts, so the designer strings serve only
			// as initial values.
			InitializeCaptions();
			// The category selector is added in code to the General tab, below the connection name
			// box.
			InitializeCategorySelectorControl();

			// The box stays in the layout and keeps its handler attached, but it is never shown.
			this.chkShowAllDatabases.Visible = false;

			// The builder starts empty, and LoadProperties fills it from the stored connection
			// string.
			builder = new PgSqlConnectionStringBuilder();
			// Unicode defaults to on for new connections; GetAdvancedProperties shows it through
			// the checkbox.
			builder.Unicode = true;

			// These keywords match the ones the per-tab HelpRequested handlers pass, so F1 on the
			// editor and F1 on a tab reach the same topic.
			linksMap = new Dictionary<XtraTabPage, string>();
			linksMap.Add(tpGeneral, "Devart.SytaTor.PostgreSql.ConnectionEditorGeneral");
			linksMap.Add(tpAdvanced, "Devart.SytaTor.PostgreSql.ConnectionEditorAdvanced");
			linksMap.Add(tpSecurity, "Devart.SytaTor.PostgreSql.ConnectionEditorSecurity");

			this.lbConnectionName.SendToBack();

			this.tcConnectionProps.Font = VisualStyleConstants.FontUI;
			this.Font = VisualStyleConstants.FontUI;

			this.cbServerName.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
			this.cbDatabase.Properties.TextEditStyle = TextEditStyles.HideTextEditor;

			// The database combo calls GetDatabases to fill its list. That method opens a live
			// connection built from the current, unsaved control values.
			this.cbDatabase.ObjectsGetter = GetDatabases;
			this.cbDatabase.VisibleChanged += OnFirstVisible;
			this.cbServerName.VisibleChanged += OnFirstVisible;

			// The SSL group is enabled only while the Use SSL box is checked; the box itself is
			// bound to psp.Enabled.
			this.tcGroupSecurity.DataBindings.Add(
				"Enabled",
				this.ceUseSSL,
				"Checked");

			this.ceUseSSL.DataBindings.Add(
				"Checked",
				this.psp,
				"Enabled");

			// The text bindings push edits into psp only. The edits reach the builder when
			// ApplyProps calls psp.SetProps.
			this.beCertificateAuthoritiesLocation.DataBindings.Add(
				"Text",
				this.psp,
				"SslCACert");

			this.beCertificateLocation.DataBindings.Add(
				"Text",
				this.psp,
				"SslCert");

			this.bePrivateKeyLocation.DataBindings.Add(
				"Text",
				this.psp,
				"SslKey");

			this.teListOfCiphers.DataBindings.Add(
				"Text",
				this.psp,
				"SslCipherList"
				);

			// All three browse buttons share one handler, which picks the file slot by comparing
			// sender.
			this.beCertificateAuthoritiesLocation.ButtonClick += OnSslSelectButtonClick;
			this.beCertificateLocation.ButtonClick += OnSslSelectButtonClick;
			this.bePrivateKeyLocation.ButtonClick += OnSslSelectButtonClick;
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer components are disposed and the help map is emptied only on explicit
			// disposal, not on the finalizer path.
			if (disposing)
			{
				if (components != null)
					components.Dispose();

				linksMap.Clear();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Builds the layout in two passes: first the General and Advanced tabs, then the Security
		/// tab with its nested SSL tab. Host, port, user and password share
		/// cbServerName_TextChanged, and host, port and database share UserValidated.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbDatabase = new DevExpress.XtraEditors.LabelControl();
			this.lbPort = new DevExpress.XtraEditors.LabelControl();
			this.lbServerName = new DevExpress.XtraEditors.LabelControl();
			this.edPassword = new DevExpress.XtraEditors.TextEdit();
			this.lbPassword = new DevExpress.XtraEditors.LabelControl();
			this.edUser = new DevExpress.XtraEditors.TextEdit();
			this.lbUser = new DevExpress.XtraEditors.LabelControl();
			this.lbCaption = new DevExpress.XtraEditors.LabelControl();
			this.chkSavePassword = new DevExpress.XtraEditors.CheckEdit();
			this.lbConnectionName = new DevExpress.XtraEditors.LabelControl();
			this.tbConnectionName = new DevExpress.XtraEditors.TextEdit();
			this.chkShowAllDatabases = new DevExpress.XtraEditors.CheckEdit();
			this.tcConnectionProps = new DevExpress.XtraTab.XtraTabControl();
			this.tpGeneral = new DevExpress.XtraTab.XtraTabPage();
			this.tpAdvanced = new DevExpress.XtraTab.XtraTabPage();
			this.cbDatabase = new Devart.SytaTor.Controls.DatabaseComboBox();
			this.cbServerName = new Devart.Shell.Controls.ComboBoxWithActiveItem();
			this.edPort = new DevExpress.XtraEditors.SpinEdit();
			this.lbConnectSeconds = new DevExpress.XtraEditors.LabelControl();
			this.lbExecTimeout = new DevExpress.XtraEditors.LabelControl();
			this.udConnectTimeout = new DevExpress.XtraEditors.SpinEdit();
			this.udExecTimeout = new DevExpress.XtraEditors.SpinEdit();
			this.lbConnectTimeout = new DevExpress.XtraEditors.LabelControl();
			this.lbExecSeconds = new DevExpress.XtraEditors.LabelControl();
			this.chkUseUnicode = new DevExpress.XtraEditors.CheckEdit();
			this.tcConnectionProps.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.tpAdvanced.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkUseUnicode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDatabase.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbServerName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udExecTimeout.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udConnectTimeout.Properties)).BeginInit();
			this.SuspendLayout();
			//
			// lbCaption
			//
			this.lbCaption.Name = "lbCaption";
			this.lbCaption.AutoSize = true;
			this.lbCaption.Location = new System.Drawing.Point(8, 10);
			this.lbCaption.Size = new System.Drawing.Size(234, 17);
			this.lbCaption.TabIndex = 0;
			this.lbCaption.Text = "Specify following to connect to PostgreSQL:";
			//
			// lbServerName
			//
			this.lbServerName.Name = "lbServerName";
			this.lbServerName.AutoSize = true;
			this.lbServerName.Location = new System.Drawing.Point(16, 42);
			this.lbServerName.Size = new System.Drawing.Size(31, 17);
			this.lbServerName.TabIndex = 1;
			this.lbServerName.Text = "&Host:";
			//
			// cbServerName
			//
			this.cbServerName.Name = "cbServerName";
			this.cbServerName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cbServerName.CanBeEmpty = true;
			this.cbServerName.EditValue = "";
			this.cbServerName.Initialized = true;
			this.cbServerName.Location = new System.Drawing.Point(111, 38);
			this.cbServerName.Size = new System.Drawing.Size(164, 22);
			this.cbServerName.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.cbServerName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbServerName.Properties.MaxLength = 128;
			this.cbServerName.TabIndex = 2;
			this.cbServerName.TextChanged += new System.EventHandler(this.cbServerName_TextChanged);
			this.cbServerName.Validated += new System.EventHandler(this.UserValidated);
			//
			// lbPort
			//
			this.lbPort.Name = "lbPort";
			this.lbPort.AutoSize = true;
			this.lbPort.Location = new System.Drawing.Point(16, 78);
			this.lbPort.Size = new System.Drawing.Size(28, 17);
			this.lbPort.TabIndex = 3;
			this.lbPort.Text = "P&ort:";
			//
			// edPort
			//
			this.edPort.Name = "EdPort";
			this.edPort.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.edPort.Location = new System.Drawing.Point(111, 74);
			this.edPort.Size = new System.Drawing.Size(164, 22);
			this.edPort.EditValue = new decimal(new int[] { DefaultPort, 0, 0, 0 });
			this.edPort.TabIndex = 4;
			this.edPort.Properties.Appearance.Options.UseTextOptions = true;
			this.edPort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.edPort.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.edPort.Properties.IsFloatValue = false;
			this.edPort.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.edPort.Properties.Mask.EditMask = "\\d{1,5}";
			this.edPort.Properties.MaxValue = new decimal(new int[] { 65535, 0, 0, 0 });
			this.edPort.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
			this.edPort.EditValueChanged += new System.EventHandler(this.cbServerName_TextChanged);
			this.edPort.Validated += new System.EventHandler(this.UserValidated);
			//
			// lbUser
			//
			this.lbUser.Name = "lbUser";
			this.lbUser.AutoSize = true;
			this.lbUser.Location = new System.Drawing.Point(16, 114);
			this.lbUser.Size = new System.Drawing.Size(31, 17);
			this.lbUser.TabIndex = 5;
			this.lbUser.Text = "&User:";
			//
			// edUser
			//
			this.edUser.Name = "edUser";
			this.edUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.edUser.Location = new System.Drawing.Point(111, 110);
			this.edUser.Size = new System.Drawing.Size(164, 21);
			this.edUser.Properties.MaxLength = 128;
			this.edUser.TabIndex = 6;
			this.edUser.Text = "";
			this.edUser.TextChanged += new System.EventHandler(this.cbServerName_TextChanged);
			//
			// lbPassword
			//
			this.lbPassword.Name = "lbPassword";
			this.lbPassword.AutoSize = true;
			this.lbPassword.Location = new System.Drawing.Point(16, 150);
			this.lbPassword.Size = new System.Drawing.Size(55, 17);
			this.lbPassword.TabIndex = 7;
			this.lbPassword.Text = "&Password:";
			//
			// edPassword
			//
			this.edPassword.Name = "edPassword";
			this.edPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.edPassword.Location = new System.Drawing.Point(111, 146);
			this.edPassword.Size = new System.Drawing.Size(164, 21);
			this.edPassword.TabIndex = 8;
			this.edPassword.Text = "";
			this.edPassword.Properties.MaxLength = 128;
			this.edPassword.Properties.PasswordChar = '*';
			this.edPassword.TextChanged += new System.EventHandler(this.cbServerName_TextChanged);
			//
			// chkSavePassword
			//
			this.chkSavePassword.AutoSize = true;
			this.chkSavePassword.Name = "chkSavePassword";
			this.chkSavePassword.Location = new System.Drawing.Point(111, 180);
			this.chkSavePassword.Size = new System.Drawing.Size(220, 16);
			this.chkSavePassword.TabIndex = 9;
			this.chkSavePassword.Text = "&Allow saving password";
			this.chkSavePassword.CheckedChanged += new System.EventHandler(this.chkSavePassword_CheckedChanged);
			//
			// lbDatabase
			//
			this.lbDatabase.Name = "lbDatabase";
			this.lbDatabase.AutoSize = true;
			this.lbDatabase.Location = new System.Drawing.Point(16, 220);
			this.lbDatabase.Size = new System.Drawing.Size(55, 17);
			this.lbDatabase.TabIndex = 10;
			this.lbDatabase.Text = "&Database:";
			//
			// cbDatabase
			//
			this.cbDatabase.Name = "cbDatabase";
			this.cbDatabase.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cbDatabase.CanBeEmpty = true;
			this.cbDatabase.Initialized = false;
			this.cbDatabase.Location = new System.Drawing.Point(111, 216);
			this.cbDatabase.Size = new System.Drawing.Size(164, 22);
			this.cbDatabase.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.cbDatabase.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbDatabase.Properties.MaxLength = 128;
			this.cbDatabase.TabIndex = 11;
			this.cbDatabase.TextChanged += new System.EventHandler(this.cbDatabase_TextChanged);
			this.cbDatabase.Validated += new System.EventHandler(this.UserValidated);
			//
			// lbConnectionName
			//
			this.lbConnectionName.Name = "lbConnectionName";
			this.lbConnectionName.AutoSize = true;
			this.lbConnectionName.Location = new System.Drawing.Point(8, 270);
			this.lbConnectionName.Size = new System.Drawing.Size(124, 17);
			this.lbConnectionName.TabIndex = 13;
			this.lbConnectionName.Text = "Connection &Name:";
			//
			// tbConnectionName
			//
			this.tbConnectionName.Name = "edConnectionName";
			this.tbConnectionName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tbConnectionName.Location = new System.Drawing.Point(8, 287);
			this.tbConnectionName.Size = new System.Drawing.Size(267, 21);
			this.tbConnectionName.TabIndex = 14;
			this.tbConnectionName.Text = "";
			this.tbConnectionName.TextChanged += new System.EventHandler(this.edConnectionName_TextChanged);
			//
			// chkShowAllDatabases
			//
			this.chkShowAllDatabases.AutoSize = true;
			this.chkShowAllDatabases.Location = new System.Drawing.Point(111, 242);
			this.chkShowAllDatabases.Name = "chkShowAllDatabases";
			this.chkShowAllDatabases.Size = new System.Drawing.Size(192, 16);
			this.chkShowAllDatabases.TabIndex = 12;
			this.chkShowAllDatabases.CheckedChanged += new System.EventHandler(this.chkSavePassword_CheckedChanged);
			this.chkShowAllDatabases.Text = "Show &all databases";
			//
			// tcConnectionProps
			//
			this.tcConnectionProps.Name = "tcConnectionProps";
			this.tcConnectionProps.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tcConnectionProps.Location = new System.Drawing.Point(0, 0);
			this.tcConnectionProps.Size = new System.Drawing.Size(288, 320);
			this.tcConnectionProps.TabIndex = 0;
			this.tcConnectionProps.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
				this.tpGeneral,
				this.tpAdvanced});
			this.tcConnectionProps.TabStop = true;
			//
			// tpGeneral
			//
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Controls.Add(this.lbCaption);
			this.tpGeneral.Controls.Add(this.lbServerName);
			this.tpGeneral.Controls.Add(this.lbConnectionName);
			this.tpGeneral.Controls.Add(this.lbDatabase);
			this.tpGeneral.Controls.Add(this.lbPassword);
			this.tpGeneral.Controls.Add(this.chkSavePassword);
			this.tpGeneral.Controls.Add(this.chkShowAllDatabases);
			this.tpGeneral.Controls.Add(this.lbUser);
			this.tpGeneral.Controls.Add(this.cbServerName);
			this.tpGeneral.Controls.Add(this.edPort);
			this.tpGeneral.Controls.Add(this.lbPort);
			this.tpGeneral.Controls.Add(this.cbDatabase);
			this.tpGeneral.Controls.Add(this.edPassword);
			this.tpGeneral.Controls.Add(this.edUser);
			this.tpGeneral.Controls.Add(this.tbConnectionName);
			this.tpGeneral.Location = new System.Drawing.Point(0, 24);
			this.tpGeneral.Size = new System.Drawing.Size(288, 296);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.TabStop = true;
			this.tpGeneral.Text = "General";
			this.tpGeneral.Tooltip = "General connection properties";
			this.tpGeneral.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConnectionEditorGeneral_HelpRequested);
			//
			// tpAdvanced
			//
			this.tpAdvanced.Controls.Add(this.udExecTimeout);
			this.tpAdvanced.Controls.Add(this.udConnectTimeout);
			this.tpAdvanced.Controls.Add(this.lbExecSeconds);
			this.tpAdvanced.Controls.Add(this.lbConnectSeconds);
			this.tpAdvanced.Controls.Add(this.lbExecTimeout);
			this.tpAdvanced.Controls.Add(this.lbConnectTimeout);
			this.tpAdvanced.Controls.Add(this.chkUseUnicode);
			this.tpAdvanced.Location = new System.Drawing.Point(0, 24);
			this.tpAdvanced.Name = "tpAdvanced";
			this.tpAdvanced.Size = new System.Drawing.Size(288, 296);
			this.tpAdvanced.TabIndex = 0;
			this.tpAdvanced.TabStop = true;
			this.tpAdvanced.Text = "Advanced";
			this.tpAdvanced.Tooltip = "Advanced connection properties";
			this.tpAdvanced.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnConnectionEditorAdvancedTabHelpRequested);
			//
			// lbConnectTimeout
			//
			this.lbConnectTimeout.AutoSize = true;
			this.lbConnectTimeout.Location = new System.Drawing.Point(8, 12);
			this.lbConnectTimeout.Name = "lbConnectTimeout";
			this.lbConnectTimeout.Size = new System.Drawing.Size(105, 17);
			this.lbConnectTimeout.TabIndex = 0;
			this.lbConnectTimeout.Text = "&Connection timeout:";
			//
			// udConnectTimeout
			//
			this.udConnectTimeout.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.udConnectTimeout.Location = new System.Drawing.Point(152, 8);
			this.udConnectTimeout.Name = "udConnectTimeout";
			this.udConnectTimeout.Properties.IsFloatValue = false;
			this.udConnectTimeout.Properties.Mask.EditMask = "d";
			this.udConnectTimeout.Properties.MaxValue = new decimal(new int[] { 7200, 0, 0, 0 });
			this.udConnectTimeout.EditValueChanged += new System.EventHandler(this.ConnectTimeoutValueChanged);
			this.udConnectTimeout.Size = new System.Drawing.Size(40, 22);
			this.udConnectTimeout.TabIndex = 1;
			//
			// lbConnectSeconds
			//
			this.lbConnectSeconds.AutoSize = true;
			this.lbConnectSeconds.Location = new System.Drawing.Point(200, 12);
			this.lbConnectSeconds.Name = "lbConnectSeconds";
			this.lbConnectSeconds.Size = new System.Drawing.Size(44, 17);
			this.lbConnectSeconds.TabIndex = 2;
			this.lbConnectSeconds.Text = "seconds";
			//
			// lbExecTimeout
			//
			this.lbExecTimeout.AutoSize = true;
			this.lbExecTimeout.Location = new System.Drawing.Point(8, 44);
			this.lbExecTimeout.Name = "lbExecTimeout";
			this.lbExecTimeout.Size = new System.Drawing.Size(89, 17);
			this.lbExecTimeout.TabIndex = 3;
			this.lbExecTimeout.Text = "E&xecute timeout:";
			//
			// udExecTimeout
			//
			this.udExecTimeout.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.udExecTimeout.Location = new System.Drawing.Point(152, 40);
			this.udExecTimeout.Name = "udExecTimeout";
			this.udExecTimeout.Properties.IsFloatValue = false;
			this.udExecTimeout.Properties.Mask.EditMask = "d";
			this.udExecTimeout.Properties.MaxValue = new decimal(new int[] { 7200, 0, 0, 0 });
			this.udExecTimeout.Size = new System.Drawing.Size(40, 22);
			this.udExecTimeout.TabIndex = 4;
			this.udExecTimeout.EditValueChanged += new System.EventHandler(this.ExecTimeoutValueChanged);
			//
			// lbExecSeconds
			//
			this.lbExecSeconds.AutoSize = true;
			this.lbExecSeconds.Location = new System.Drawing.Point(200, 44);
			this.lbExecSeconds.Name = "lbExecSeconds";
			this.lbExecSeconds.Size = new System.Drawing.Size(44, 17);
			this.lbExecSeconds.TabIndex = 5;
			this.lbExecSeconds.Text = "seconds";
			//
			// chkUseUnicode
			//
			this.chkUseUnicode.AutoSize = true;
			this.chkUseUnicode.Location = new System.Drawing.Point(5, 72);
			this.chkUseUnicode.Name = "chkUseUnicode";
			this.chkUseUnicode.Size = new System.Drawing.Size(80, 19);
			this.chkUseUnicode.TabIndex = 6;
			this.chkUseUnicode.Text = "U&se Unicode";
			this.chkUseUnicode.EditValueChanged += new System.EventHandler(this.UseCompressionCheckChanged);

			this.tpSecurity = new DevExpress.XtraTab.XtraTabPage();
			this.tcGroupSecurity = new DevExpress.XtraTab.XtraTabControl();
			this.ceUseSSL = new DevExpress.XtraEditors.CheckEdit();
			this.tpSSLsettings = new DevExpress.XtraTab.XtraTabPage();
			this.lcCAlocation = new DevExpress.XtraEditors.LabelControl();
			this.teListOfCiphers = new DevExpress.XtraEditors.TextEdit();
			this.beCertificateAuthoritiesLocation = new DevExpress.XtraEditors.ButtonEdit();
			this.bePrivateKeyLocation = new DevExpress.XtraEditors.ButtonEdit();
			this.lcCertificateLocation = new DevExpress.XtraEditors.LabelControl();
			this.beCertificateLocation = new DevExpress.XtraEditors.ButtonEdit();
			this.lcPrivateKeyLocation = new DevExpress.XtraEditors.LabelControl();
			this.lcCiphersToUse = new DevExpress.XtraEditors.LabelControl();
			this.tcConnectionProps.SuspendLayout();
			this.tpSecurity.SuspendLayout();
			this.tcGroupSecurity.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ceUseSSL.Properties)).BeginInit();
			this.tpSSLsettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teListOfCiphers.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.beCertificateAuthoritiesLocation.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bePrivateKeyLocation.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.beCertificateLocation.Properties)).BeginInit();
			this.tcConnectionProps.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
				this.tpSecurity});
			//
			// tpSecurity
			//
			this.tpSecurity.Controls.Add(this.ceUseSSL);
			this.tpSecurity.Controls.Add(this.tcGroupSecurity);
			this.tpSecurity.Location = new System.Drawing.Point(1, 1);
			this.tpSecurity.Name = "tpSecurity";
			this.tpSecurity.Size = new System.Drawing.Size(268, 246);
			this.tpSecurity.TabIndex = 4;
			this.tpSecurity.Text = "Security";
			this.tpSecurity.Tooltip = "Connection security properties";
			this.tpSecurity.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConnectionEditorSecurity_HelpRequested);
			//
			// tcGroupSecurity
			//
			this.tcGroupSecurity.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tcGroupSecurity.Location = new System.Drawing.Point(0, 48);
			this.tcGroupSecurity.Name = "tcConfProtocol";
			this.tcGroupSecurity.Size = new System.Drawing.Size(268, 198);
			this.tcGroupSecurity.TabIndex = 3;
			this.tcGroupSecurity.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
				this.tpSSLsettings});
			//
			// ceUseSSL
			//
			this.ceUseSSL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ceUseSSL.AutoSizeInLayoutControl = true;
			this.ceUseSSL.Location = new System.Drawing.Point(9, 21);
			this.ceUseSSL.Name = "checkEditUseSSL";
			this.ceUseSSL.Properties.Caption = "Use &security protocol";
			this.ceUseSSL.Size = new System.Drawing.Size(246, 21);
			this.ceUseSSL.TabIndex = 0;
			//
			// tpSSLsettings
			//
			this.tpSSLsettings.Controls.Add(this.lcCAlocation);
			this.tpSSLsettings.Controls.Add(this.teListOfCiphers);
			this.tpSSLsettings.Controls.Add(this.beCertificateAuthoritiesLocation);
			this.tpSSLsettings.Controls.Add(this.bePrivateKeyLocation);
			this.tpSSLsettings.Controls.Add(this.lcCertificateLocation);
			this.tpSSLsettings.Controls.Add(this.beCertificateLocation);
			this.tpSSLsettings.Controls.Add(this.lcPrivateKeyLocation);
			this.tpSSLsettings.Controls.Add(this.lcCiphersToUse);
			this.tpSSLsettings.Location = new System.Drawing.Point(0, 0);
			this.tpSSLsettings.Name = "tpConfSSL";
			this.tpSSLsettings.Size = new System.Drawing.Size(268, 198);
			this.tpSSLsettings.TabIndex = 4;
			this.tpSSLsettings.Text = "SSL";
			this.tpSSLsettings.Tooltip = "Configure SSL protocol";
			//
			// lcCAlocation
			//
			this.lcCAlocation.Location = new System.Drawing.Point(11, 6);
			this.lcCAlocation.Name = "lcCAlocation";
			this.lcCAlocation.Size = new System.Drawing.Size(206, 16);
			this.lcCAlocation.TabIndex = 10;
			this.lcCAlocation.Text = "&Authority certificate:";
			//
			// teListOfCiphers
			//
			this.teListOfCiphers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.teListOfCiphers.Location = new System.Drawing.Point(11, 178);
			this.teListOfCiphers.Name = "teListOfCiphers";
			this.teListOfCiphers.Size = new System.Drawing.Size(255, 22);
			this.teListOfCiphers.TabIndex = 16;
			//
			// beCertificateAuthoritiesLocation
			//
			this.beCertificateAuthoritiesLocation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.beCertificateAuthoritiesLocation.Location = new System.Drawing.Point(11, 28);
			this.beCertificateAuthoritiesLocation.Name = "beCertificateAuthoritiesLocation";
			this.beCertificateAuthoritiesLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.beCertificateAuthoritiesLocation.Size = new System.Drawing.Size(255, 22);
			this.beCertificateAuthoritiesLocation.TabIndex = 9;
			//
			// bePrivateKeyLocation
			//
			this.bePrivateKeyLocation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.bePrivateKeyLocation.Location = new System.Drawing.Point(11, 128);
			this.bePrivateKeyLocation.Name = "bePrivateKeyLocation";
			this.bePrivateKeyLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.bePrivateKeyLocation.Size = new System.Drawing.Size(255, 22);
			this.bePrivateKeyLocation.TabIndex = 15;
			//
			// lcCertificateLocation
			//
			this.lcCertificateLocation.Location = new System.Drawing.Point(11, 56);
			this.lcCertificateLocation.Name = "lcCertificateLocation";
			this.lcCertificateLocation.Size = new System.Drawing.Size(111, 16);
			this.lcCertificateLocation.TabIndex = 11;
			this.lcCertificateLocation.Text = "Client &certificate:";
			//
			// beCertificateLocation
			//
			this.beCertificateLocation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.beCertificateLocation.Location = new System.Drawing.Point(11, 78);
			this.beCertificateLocation.Name = "beCertificateLocation";
			this.beCertificateLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.beCertificateLocation.Size = new System.Drawing.Size(255, 22);
			this.beCertificateLocation.TabIndex = 14;
			//
			// lcPrivateKeyLocation
			//
			this.lcPrivateKeyLocation.Location = new System.Drawing.Point(11, 106);
			this.lcPrivateKeyLocation.Name = "lcPrivateKeyLocation";
			this.lcPrivateKeyLocation.Size = new System.Drawing.Size(115, 16);
			this.lcPrivateKeyLocation.TabIndex = 12;
			this.lcPrivateKeyLocation.Text = "&Private key location:";
			//
			// lcCiphersToUse
			//
			this.lcCiphersToUse.Location = new System.Drawing.Point(11, 156);
			this.lcCiphersToUse.Name = "lcCiphersToUse";
			this.lcCiphersToUse.Size = new System.Drawing.Size(87, 16);
			this.lcCiphersToUse.TabIndex = 13;
			this.lcCiphersToUse.Text = "Ci&pher:";
			this.tcConnectionProps.ResumeLayout(false);
			this.tpSecurity.ResumeLayout(false);
			this.tcGroupSecurity.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ceUseSSL.Properties)).EndInit();
			this.tpSSLsettings.ResumeLayout(false);
			this.tpSSLsettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.teListOfCiphers.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.beCertificateAuthoritiesLocation.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bePrivateKeyLocation.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.beCertificateLocation.Properties)).EndInit();
			//
			// PgSqlDataConnectionEditor
			//
			this.Name = "SqlDataConnectionEditor";
			this.Controls.Add(this.tcConnectionProps);
			this.Size = new System.Drawing.Size(288, 320);
			this.Load += new System.EventHandler(this.OnLoad);
			this.tcConnectionProps.ResumeLayout(false);
			this.tpAdvanced.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkUseUnicode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udExecTimeout.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udConnectTimeout.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDatabase.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbServerName.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Replaces the designer captions and tab tooltips with PgSqlRes strings. It must run after
		/// InitializeComponent has created the controls.
		/// </summary>
		private void InitializeCaptions()
		{
			this.lbCaption.Text = PgSqlRes.PgSqlDataConnectionEditor_lbCaption_Text;
			this.lbServerName.Text = PgSqlRes.PgSqlDataConnectionEditor_lbServerName_Text;
			this.lbPort.Text = PgSqlRes.PgSqlDataConnectionEditor_lbPort_Text;
			this.lbUser.Text = PgSqlRes.PgSqlDataConnectionEditor_lbUser_Text;
			this.lbPassword.Text = PgSqlRes.PgSqlDataConnectionEditor_lbPassword_Text;
			this.chkSavePassword.Text = PgSqlRes.PgSqlDataConnectionEditor_chkSavePassword_Text;
			this.lbDatabase.Text = PgSqlRes.PgSqlDataConnectionEditor_lbDatabase_Text;
			this.lbConnectionName.Text = PgSqlRes.PgSqlDataConnectionEditor_lbConnectionName_Text;
			this.chkShowAllDatabases.Text = PgSqlRes.PgSqlDataConnectionEditor_chkShowAllDatabases_Text;
			this.tpGeneral.Text = PgSqlRes.PgSqlDataConnectionEditor_tpGeneral_Text;
			this.tpAdvanced.Text = PgSqlRes.PgSqlDataConnectionEditor_tpAdvanced_Text;
			this.lbConnectTimeout.Text = PgSqlRes.PgSqlDataConnectionEditor_lbConnectTimeout_Text;
			this.lbConnectSeconds.Text = PgSqlRes.PgSqlDataConnectionEditor_lbConnectSeconds_Text;
			this.lbExecTimeout.Text = PgSqlRes.PgSqlDataConnectionEditor_lbExecTimeout_Text;
			this.lbExecSeconds.Text = PgSqlRes.PgSqlDataConnectionEditor_lbExecSeconds_Text;
			this.chkUseUnicode.Text = PgSqlRes.PgSqlDataConnectionEditor_chkUseUnicode_Text;
			this.tpSecurity.Text = PgSqlRes.PgSqlDataConnectionEditor_tpSecurity_Text;
			this.ceUseSSL.Properties.Caption = PgSqlRes.PgSqlDataConnectionEditor_ceUseSSL_Properties_Caption;
			this.tpSSLsettings.Text = PgSqlRes.PgSqlDataConnectionEditor_tpSSLsettings_Text;
			this.lcCAlocation.Text = PgSqlRes.PgSqlDataConnectionEditor_lcCAlocation_Text;
			this.lcCertificateLocation.Text = PgSqlRes.PgSqlDataConnectionEditor_lcCertificateLocation_Text;
			this.lcPrivateKeyLocation.Text = PgSqlRes.PgSqlDataConnectionEditor_lcPrivateKeyLocation_Text;
			this.lcCiphersToUse.Text = PgSqlRes.PgSqlDataConnectionEditor_lcCiphersToUse_Text;
			this.tpGeneral.Tooltip = PgSqlRes.PgSqlDataConnectionEditor_tpGeneral_Tooltip;
			this.tpSecurity.Tooltip = PgSqlRes.PgSqlDataConnectionEditor_tpSecurity_Tooltip;
			this.tpSSLsettings.Tooltip = PgSqlRes.PgSqlDataConnectionEditor_tpSSLsettings_Tooltip;
			this.tpAdvanced.Tooltip = PgSqlRes.PgSqlDataConnectionEditor_tpAdvanced_Tooltip;
		}

		/// <summary>
		/// Host MruList.
		/// </summary>
		public MruList MruHost
		{
			get { return this.mruHost; }
		}

		/// <summary>
		/// <see cref="Control.OnHelpRequested"/>
		/// </summary>
		protected override void OnHelpRequested(HelpEventArgs e)
		{
			// Handled reports whether keyword help was shown. The keyword depends on the tab
			// selected at that moment.
			e.Handled = MiscUtils.ShowHelpFromF1Keyword(this.HelpKeyword);

			base.OnHelpRequested(e);
		}

		#region IDataConnectionEditor members

		/// <summary>
		/// <see cref="IDataConnectionEditor.ConnectionString"/>
		/// </summary>
		public object ConnectionString
		{
			get
			{
				// ApplyProps runs on every read, so the returned builder reflects the controls.
				// The caller gets the live builder, so later edits in this editor change the
				// object it holds.
				ApplyProps();
				return this.builder;
			}
		}

		/// <summary>
		/// <see cref="IDataConnectionEditor.IsConnectionStringUsable"/>
		/// </summary>
		public bool IsConnectionStringUsable
		{
			get { return true; }
		}

		/// <summary>
		/// <see cref="IDataConnectionEditor.HelpKeyword"/>
		/// </summary>
		public string HelpKeyword
		{
			get
			{
				if (this.linksMap != null && this.linksMap.ContainsKey(this.tcConnectionProps.SelectedTabPage))
					return this.linksMap[this.tcConnectionProps.SelectedTabPage];

				return "Devart.SytaTor.PostgreSql.ConnectionEditorGeneral";
			}
		}

		/// <summary>
		/// <see cref="IDataConnectionEditor.LoadProperties"/>
		/// </summary>
		public void LoadProperties(IDataConnection connection)
		{
			// A null connection throws before any field of the editor changes.
			if (connection == null)
				throw new ArgumentException(SR.DataConnectionEditor_ConnectionNull);

			this.dataConnection = connection;
			// Both flags are reset so edits from a previous session with this editor do not carry
			// into this one.
			this.isPropsUpdated = this.isNameEdited = false;
			// isLoading suppresses the TextChanged, Change event and name-edited handlers while
			// controls are filled from the builder, so loading does not count as a user edit.
			this.isLoading = true;

			if (connection.SavePassword)
			{
				// With SavePassword the full connection string, which may hold the password, is
				// loaded; otherwise only the display string is used.
				if (!String.IsNullOrEmpty(connection.ConnectionSupport.ConnectionString))
					this.builder.ConnectionString = connection.ConnectionSupport.ConnectionString;
			}
			else
			{
				if (!String.IsNullOrEmpty(connection.DisplayConnectionString))
					this.builder.ConnectionString = connection.DisplayConnectionString;
			}

			GetProps();
			// Setting the box fires chkSavePassword_CheckedChanged, which returns early because
			// isLoading is still true.
			this.chkSavePassword.Checked = connection.SavePassword;

			// The flag is true only when the stored name is recognised as generated. A name the
			// user chose is therefore never overwritten by GenerateName.
			this.isNeedToGenerateName = (this.dataConnection.ConnectionSupport as DataConnectionSupport)
				.IsNameAutoGenerated(connection.Name);

			// Assigned while isLoading is set, so edConnectionName_TextChanged neither marks the
			// name edited nor turns automatic naming off.
			this.tbConnectionName.Text = connection.Name;

			string password;
			// The password comes from SecurityInfo after GetProps, so it replaces any password
			// GetProps copied from the builder.
			if (connection.SecurityInfo.TryGetValue ("Password", out password))
				this.edPassword.Text = password;

			// The category is shown here, and SaveProperties writes it back through
			// UpdateCategory.
			this.categorySelectorControl.CategoryId = connection.CategoryId;

			this.isLoading = false;
		}


		/// <summary>
		/// <see cref="IDataConnectionEditor.SaveProperties"/>
		/// </summary>
		public void SaveProperties(IDataConnection connection)
		{
			// Name handling runs only when the name may have changed. Otherwise the connection
			// keeps its stored name.
			if (isNameEdited)
			{
				// Clearing the box set isNeedToGenerateName to true in
				// edConnectionName_TextChanged, so GenerateName fills an emptied box with a
				// default name.
				if (string.IsNullOrEmpty(tbConnectionName.Text))
					GenerateName();

				string newname = SytaTor.Utils.ConnectionNameUtils.Validate(tbConnectionName.Text);
				connection.Name = newname;
				// Validate may return a changed name; if the connection keeps the old name the
				// assignment was rejected, so focus returns to the box and the save is cancelled.
				if (connection.Name != newname) // validation not passed
				{
					tbConnectionName.Focus();
					throw new OperationCanceledException();
				}
			}

			((DataConnectionSupport)connection.ConnectionSupport).DataConnection.UpdateCategory(categorySelectorControl.CategoryId);

			// Without a user edit, ApplyProps is skipped and the builder keeps what LoadProperties
			// and the direct timeout and Unicode handlers put into it.
			if (this.isPropsUpdated)
				ApplyProps();

			// An empty database asks the user; choosing Cancel (button index 1) aborts the save
			// via OperationCanceledException.
			if (builder.Database == string.Empty &&
				ServiceManager.Messages.ShowCustomMessage(this, SR.DatabaseIsEmpty, null,
					"Devart.SytaTor.PostgreSql.ConnectionEditorGeneral",
					new string[2] { GlossaryRes.OkButton, GlossaryRes.CancelButton}, 
					0, 1, MessageBoxIcon.Exclamation) == 1)
			{
				throw new OperationCanceledException();
			}

			PgSqlConnectionStringBuilder builderOldValues = new PgSqlConnectionStringBuilder(connection.DisplayConnectionString);
			string newConnectionString = builder.ToString();
			// The display string is rewritten when props changed or the normalized old and new
			// strings differ, so a load-only edit with identical content leaves it untouched.
			if (isPropsUpdated || 
				String.Compare(builderOldValues.ToString(), 
					newConnectionString, 
					StringComparison.CurrentCulture) != 0)
			{
				connection.DisplayConnectionString = newConnectionString;
			}

			if (!string.IsNullOrEmpty(cbServerName.Text))
			{
				// The host is added to the in-memory list even when the registry key cannot be
				// created.
				MruHost.AddItem(cbServerName.Text);

				// CreateSubKey makes the MRU key if missing; the hosts list is saved only when a
				// host was entered.
				RegistryKey root = Registry.CurrentUser.CreateSubKey(
					ServiceManager.Shell.GetRegistryRoot(RegistryHive.CurrentUser) + "MRU Lists\\");
				if (root != null)
				{
					MruHost.SaveToRegistry(root, "Recent Hosts (PostgreSQL)");
					root.Close();
				}
			}
			// The password is stored only when saving is allowed; otherwise a null entry is
			// written after clearing.
			connection.SecurityInfo.Clear();
			connection.SecurityInfo["Password"] = chkSavePassword.Checked ? edPassword.Text : null;
		}

		/// <summary>
		/// <see cref="IDataConnectionEditor.OnConnectionStringChanged"/>
		/// </summary>
		public void OnConnectionStringChanged()
		{
			// isLoading wraps GetProps so the refill is not treated as an edit. GenerateName then
			// follows the new string if automatic naming is on.
			isLoading = true;
			GetProps();
			isLoading = false;

			GenerateName();
		}

		/// <summary>
		/// <see cref="IDataConnectionEditor.Change"/>
		/// </summary>
		public event EventHandler Change;

		#endregion

		#region Private methods

		/// <summary>
		/// Copies builder values into the controls; callers set isLoading first so the resulting
		/// change events are ignored.
		/// </summary>
		private void GetProps()
		{
			this.cbServerName.Text = this.builder.Host;
			this.edUser.Text = this.builder.UserId;
			// The password box is filled from the builder only when saving is allowed, which
			// reflects the checkbox state from before LoadProperties sets it.
			if (this.chkSavePassword.Checked)
				this.edPassword.Text = this.builder.Password;
			// A presenter for the PostgreSQL provider is resolved on each call, before SetValue
			// puts the database name into the combo.
			this.cbDatabase.Presenter = ServiceManager.GetContainer(SytaTor.Constants.PgSqlProviderId)
				.Resolve<IDatabaseComboBoxPresenter>();
			this.cbDatabase.SetValue(builder.Database);
			this.edPort.Value = this.builder.Port;
			GetAdvancedProperties();

			// SSL values are read last. psp's setters notify the bindings, so the Security tab
			// shows the loaded values.
			psp.GetProps(this.builder);
		}

		/// <summary>
		/// Builds the category selector with layout suspended on both this control and the General
		/// tab, then places it at y 316, below the name box.
		/// </summary>
		private void InitializeCategorySelectorControl()
		{
			this.SuspendLayout();
			this.tpGeneral.SuspendLayout();

			this.categorySelectorControl = new CategorySelectorControl(SytaTor.Constants.PgSqlProviderId);
			this.categorySelectorControl.Name = "categorySelectorControl";
			this.categorySelectorControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.categorySelectorControl.EditOprionsPath = @"Environment\Documents\DocumentCategoriesSql";
			this.categorySelectorControl.Location = new System.Drawing.Point(8, 316);
			this.categorySelectorControl.Size = new System.Drawing.Size(268, 42);
			this.categorySelectorControl.TabIndex = 15;
			this.tpGeneral.Controls.Add(this.categorySelectorControl);

			this.tpGeneral.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void GetAdvancedProperties()
		{
			// ShouldSerialize tells whether the key is present in the string, so a missing key
			// shows the default instead of the builder's value.
			if (this.builder.ShouldSerialize("Connection Timeout"))
				this.udConnectTimeout.Value = this.builder.ConnectionTimeout;
			else
				this.udConnectTimeout.Value = 15;

			// An absent key shows as 0; ExecTimeoutValueChanged removes the key again when the
			// spinner returns to 0, so the value round-trips without adding a key.
			if (this.builder.ShouldSerialize("Default Command Timeout"))
				this.udExecTimeout.Value = this.builder.DefaultCommandTimeout;
			else
				this.udExecTimeout.Value = 0;

			// Callers hold isLoading here, so UseCompressionCheckChanged does not write the value
			// back into the builder.
			this.chkUseUnicode.Checked = this.builder.Unicode;
		}

		private void GenerateName()
		{
			// Returns at once when automatic naming is off, leaving the user's text untouched.
			if (!isNeedToGenerateName)
				return;
			// isLoading stops edConnectionName_TextChanged from treating the generated text as a
			// user edit. Such an edit would switch generation off and set isNameEdited.
			isLoading = true;

			// A separate support object turns the builder's current string into the default name.
			// The editor's own connection object is not involved.
			PgSqlDataConnectionSupport support = new PgSqlDataConnectionSupport();
			support.ConnectionString = builder.ToString();
			string name = support.GetDefaultName();
			// An empty default name leaves the current text in place; otherwise the name is made
			// unique against other connections.
			if (name.Length > 0)
				tbConnectionName.Text = SytaTorUtils.MakeUniqueName(this.dataConnection, name);

			isLoading = false;
		}

		/// <summary>
		/// Supplies the database combo list; the Database is cleared before opening so listing
		/// works even when the chosen database is missing. PgSqlException is reported and an empty
		/// or partial list returned.
		/// </summary>
		private ICollection GetDatabases(bool useFallback)
		{
			IList<string> dbs = new List<string>();
			// Start is paired with Stop in the outer finally, so the wait indicator ends on every
			// path, including a thrown MessageException.
			ServiceManager.Wait.Start();
			try
			{
				// Copies the current control values so the list reflects unsaved edits. This call
				// also updates the builder itself.
				ApplyProps();
				string connectionString = this.builder.ToString();
				// An empty string means no value was set at all. The MessageException is not
				// caught here and reaches the caller after Stop runs.
				if(connectionString.Length == 0)
					throw new MessageException(SR.ConnectionEditorForm_EmptyConnectionString);
				PgSqlConnection conn = null;
				try
				{
					conn = new PgSqlConnection(connectionString);
					// Opening without a database name lets the server default apply (the database named
					// after the user); with useFallback, where the server has no such database, the listing
					// connects to the maintenance database instead. Only the listing connection is
					// affected, not the builder.
					conn.Database = string.Empty;
					try
					{
						conn.Open();
					}
					catch (PgSqlException ex) when (useFallback && ex.ErrorCode == "3D000")
					{
						// 3D000 is the PostgreSQL SQLSTATE for a missing database. Any other
						// error, or the same error without useFallback, goes to the outer
						// PgSqlException handler.
						conn.Database = "postgres";
						conn.Open();
					}
					// The query text is chosen from the server version the open connection
					// reports. Column 0 of each row is read as a database name.
					PgSqlDataReader reader = new PgSqlCommand(
						MetadataSql.GetDatabasesText(new PgSqlServerInformation(){ServerVersion = conn.ServerVersion}, DbObjectTypes.All, true), 
						conn).ExecuteReader();
					while (reader.Read())
						dbs.Add(reader.GetString(0));
					reader.Close();
				}
				finally
				{
					// Closing in finally releases the connection even when the query or the reader
					// fails.
					if (conn != null)
						conn.Close();
				}
			}
			catch (PgSqlException exception)
			{
				// Only PgSqlException is reported here, and the caller still receives whatever
				// names were collected before the error.
				ServiceManager.HandleException(this, exception);
			}
			finally
			{
				ServiceManager.Wait.Stop();
			}
			// The combo getter expects the non-generic ICollection, which List<string> implements.
			return (ICollection)dbs;
		}

		/// <summary>
		/// Writes control values into the builder; empty fields remove their keys so the string
		/// holds only values the user set.
		/// </summary>
		private void ApplyProps()
		{
			if (string.IsNullOrEmpty(cbServerName.Text))
				builder.Remove("Host");
			else
				builder.Host = this.cbServerName.Text;

			// The default port is removed rather than written, so a connection string on 5432
			// carries no Port key and compares equal to one saved without it.
			if (edPort.Value == DefaultPort)
				builder.Remove("Port");
			else
				builder.Port = (int)this.edPort.Value;

			if (string.IsNullOrEmpty(edUser.Text))
				builder.Remove("User Id");
			else
				builder.UserId = this.edUser.Text;

			if (string.IsNullOrEmpty(edPassword.Text))
				builder.Remove("Password");
			else
				builder.Password = this.edPassword.Text;

			// The name comes from the combo's text rather than a selected item, so a typed
			// database name is kept.
			if (string.IsNullOrEmpty(this.cbDatabase.Text))
				builder.Remove("Database");
			else
				builder.Database = this.cbDatabase.Text;

			// Only a checked box writes Unicode; unchecked removes the key and leaves the
			// builder's own default in force.
			if (chkUseUnicode.Checked)
				builder.Unicode = chkUseUnicode.Checked;
			else
				builder.Remove("Unicode");

			// SSL keys are written last, taken from psp, which the Security tab edits through
			// bindings.
			psp.SetProps(this.builder);
		}

		/// <summary>
		/// Marks the props as changed and raises Change for the host dialog, except while loading.
		/// </summary>
		private void TextChanged()
		{
			if (this.isLoading)
				return;

			this.isPropsUpdated = true;
			// Change goes to whatever listener the host dialog attached. With no listener, only
			// isPropsUpdated is set.
			if (this.Change != null)
				this.Change(this, new EventArgs());
		}

		/// <summary>
		/// Shared by the save-password and show-all-databases boxes and by name edits; any of them
		/// sets isNameEdited so SaveProperties validates and writes the name.
		/// </summary>
		private void chkSavePassword_CheckedChanged(object sender, EventArgs e)
		{
			if (this.isLoading) 
				return;

			// Only marks the name for validation. SaveProperties decides whether to use the text
			// or generate a name.
			this.isNameEdited = true;
		}

		private void OnSslSelectButtonClick(object sender, ButtonPressedEventArgs e)
		{
			// Each button maps to the fixed slot 0, 1 or 2 that CertificatePathSelect expects. A
			// sender that matches none of them does nothing.
			if (this.beCertificateAuthoritiesLocation == sender)
				psp.CertificatePathSelect(0);
			else if (this.beCertificateLocation == sender)
				psp.CertificatePathSelect(1);
			else if (this.bePrivateKeyLocation == sender)
				psp.CertificatePathSelect(2);
		}

		#endregion

		#region Private Events

		private void OnLoad(object sender, System.EventArgs e)
		{
			cbDatabase.Properties.Items.Clear();
			// OpenSubKey, unlike the CreateSubKey call in SaveProperties, returns null when the
			// MRU key does not exist yet, and loading is then skipped.
			RegistryKey root = Registry.CurrentUser.OpenSubKey(
				ServiceManager.Shell.GetRegistryRoot(RegistryHive.CurrentUser) + "MRU Lists\\");

			mruHost.MaxCount = 10;
			mruHost.ItemName = "Host";

			//
			// MRU lists
			//
			if (root != null)
			{
				MruHost.LoadFromRegistry(root, "Recent Hosts (PostgreSQL)");
				if (MruHost.ItemList.Count > 0)
				{
					foreach (string item in MruHost.ItemList)
					{
						// Contains keeps a host already present in the combo from being added
						// twice.
						if (!cbServerName.Properties.Items.Contains(item))
							cbServerName.Properties.Items.Add(item);
					}
				}
				root.Close();
			}

			// With no host entered, selects an entry from the MRU list in the combo.
			if (string.IsNullOrEmpty(this.cbServerName.Text))
				this.cbServerName.SelectedIndex = 0;
		}

		private void cbServerName_TextChanged(object sender, System.EventArgs e)
		{
			if (this.isLoading)
				return;

			// Clearing the database combo drops its cached list, since host, port, user or
			// password changed, while keeping the typed database name.
			string database = cbDatabase.Text;
			cbDatabase.Clear();
			cbDatabase.SetValue(database);

			TextChanged();
		}

		/// <summary>
		/// Runs after host, port or database passes validation. It applies the controls, refreshes
		/// an automatic name, and marks the name edited if the name now differs from the stored
		/// one.
		/// </summary>
		private void UserValidated(object sender, EventArgs e)
		{
			try
			{
				ApplyProps();
				// Compared against the validated name after GenerateName, so an automatic rename
				// also marks the name as edited and gets saved.
				string oldConnectionName = this.dataConnection.Name;

				GenerateName();

				// For example, a stored name "db1" compared with a box now holding "db2" sets
				// isNameEdited, while names equal after Validate leave it as it was.
				if (String.Compare(oldConnectionName, SytaTor.Utils.ConnectionNameUtils.Validate(tbConnectionName.Text), StringComparison.CurrentCulture) != 0)
					chkSavePassword_CheckedChanged(null, EventArgs.Empty);
			}
			catch (DirectoryNotFoundException)
			{
			}
		}

		private void cbDatabase_TextChanged(object sender, System.EventArgs e)
		{
			// A database edit only marks the props changed. Unlike a host edit, it leaves the
			// combo's list in place.
			if (!this.isLoading)
				this.TextChanged();
		}

		private void edConnectionName_TextChanged(object sender, System.EventArgs e)
		{
			if (this.isLoading)
				return;

			this.chkSavePassword_CheckedChanged(sender, e);
			// Clearing the name re-enables automatic naming; typing any text stops it.
			isNeedToGenerateName = tbConnectionName.Text.Length == 0;

			// A name edit also counts as a property change, so Change is raised and SaveProperties
			// rewrites the display string.
			this.TextChanged();
		}

		/// <summary>
		/// The combos start with a hidden text editor and switch to the standard style the first
		/// time their visibility changes; the handler unhooks itself so this runs once.
		/// </summary>
		private void OnFirstVisible(object sender, EventArgs e)
		{
			ComboBoxEdit cb = (ComboBoxEdit)sender;
			cb.Properties.TextEditStyle = TextEditStyles.Standard;
			cb.VisibleChanged -= OnFirstVisible;
		}

		#region Advance Properties

		private void ConnectTimeoutValueChanged(object sender, EventArgs e)
		{
			if (this.isLoading)
				return;

			// 15 is treated as the default connection timeout, the same value
			// GetAdvancedProperties shows when the key is absent; removing the key keeps the two
			// paths symmetric.
			if (this.udConnectTimeout.Value == 15)
				builder.Remove("Connection Timeout");
			else
				builder.ConnectionTimeout = (int)this.udConnectTimeout.Value;

			this.TextChanged();
		}

		private void ExecTimeoutValueChanged(object sender, EventArgs e)
		{
			if (this.isLoading)
				return;

			// Zero means no default command timeout, so the key is dropped. For example, 30 sets
			// DefaultCommandTimeout to 30, and returning to 0 removes the key again.
			if (this.udExecTimeout.Value == 0)
				builder.Remove("Default Command Timeout");
			else
				builder.DefaultCommandTimeout = (int)this.udExecTimeout.Value;

			this.TextChanged();
		}

		/// <summary>
		/// Despite the name, this handles the Unicode checkbox; it writes only on a real difference
		/// so a reload does not flag a change.
		/// </summary>
		private void UseCompressionCheckChanged(object sender, EventArgs e)
		{
			if (!this.isLoading)
				if (this.builder.Unicode != this.chkUseUnicode.Checked)
				{
					this.builder.Unicode = chkUseUnicode.Checked;
					this.TextChanged();
				}
		}

		#endregion Advanced Properties

		#region NewTabs

		void OnConnectionEditorAdvancedTabHelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// The keyword matches the Advanced entry in linksMap.
			ServiceManager.Help.ShowHelpFromF1Keyword("Devart.SytaTor.PostgreSql.ConnectionEditorAdvanced");
			hlpevent.Handled = true;
		}

		void ConnectionEditorGeneral_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			ServiceManager.Help.ShowHelpFromF1Keyword("Devart.SytaTor.PostgreSql.ConnectionEditorGeneral");
			hlpevent.Handled = true;
		}

		private void ConnectionEditorSecurity_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			ServiceManager.Help.ShowHelpFromF1Keyword("Devart.SytaTor.PostgreSql.ConnectionEditorSecurity");
			hlpevent.Handled = true;
		}

		#endregion NewTabs

		#endregion Private Events

		#region Props classes

		/// <summary>
		/// Holds the SSL settings bound to the Security tab controls; INotifyPropertyChanged makes
		/// bound editors refresh when values change in code.
		/// </summary>
		private class PostgreProps : INotifyPropertyChanged
		{
			/// <summary>
			/// Paths start empty and Enabled starts false, so before loading the Security tab shows
			/// SSL off with blank fields.
			/// </summary>
			public PostgreProps()
			{
				this.sslCACert = this.sslCert =
				this.sslKey = this.sslCipherList = String.Empty;
			}

			public bool Enabled
			{
				get { return this.enabled; }
				set
				{
					// Each setter notifies even when the value is unchanged, so every assignment
					// refreshes the bound control.
					this.enabled = value;
					this.Notify("Enabled");
				}
			}

			public string SslCACert
			{
				get
				{
					return this.sslCACert;
				}
				set
				{
					this.sslCACert = value;
					Notify("SslCACert");
				}
			}

			public string SslCert
			{
				get
				{
					return this.sslCert;
				}
				set
				{
					this.sslCert = value;
					Notify("SslCert");
				}
			}

			public string SslKey
			{
				get
				{
					return this.sslKey;
				}
				set
				{
					this.sslKey = value;
					Notify("SslKey");
				}
			}

			public string SslCipherList
			{
				get
				{
					return this.sslCipherList;
				}
				set
				{
					this.sslCipherList = value;
					Notify("SslCipherList");
				}
			}

			internal void GetProps(PgSqlConnectionStringBuilder builder)
			{
				// Values are assigned through the setters, so each one raises PropertyChanged and
				// the bound editors update.
				this.SslCACert = builder.SslCACert;
				this.SslCert = builder.SslCert;
				this.SslKey = builder.SslKey;
				this.SslCipherList = builder.SslCipherList;
				// SSL counts as enabled when SSLMode is present in the string, not by its value.
				this.Enabled = builder.ShouldSerialize("SSLMode");
			}

			/// <summary>
			/// When disabled, the paths and ciphers are blanked and SSLMode removed, so the bound
			/// values stay in this object but do not reach the connection string.
			/// </summary>
			internal void SetProps(PgSqlConnectionStringBuilder builder)
			{
				if (this.enabled)
				{
					builder.SslCACert = this.SslCACert;
					builder.SslCert = this.SslCert;
					builder.SslKey = this.SslKey;
					builder.SslCipherList = this.SslCipherList;
					// An enabled box always writes Require, whatever mode the loaded string
					// carried. GetProps records only that some mode was present.
					builder.SslMode = SslMode.Require;
				}
				else
				{
					builder.SslCACert = string.Empty;
					builder.SslCert = string.Empty;
					builder.SslKey = string.Empty;
					builder.SslCipherList = string.Empty;
					builder.Remove("SSLMode");
				}
			}

			/// <summary>
			/// idx selects the file: 0 authority certificate, 1 client certificate, 2 private key;
			/// anything else throws.
			/// </summary>
			internal void CertificatePathSelect(int idx)
			{
				OpenFileDialog ofd = new OpenFileDialog();
				string filename;
				string filter;
				string title;
				switch (idx)
				{
					case 0:
						filename = this.SslCACert;
						// The trailing * also matches names that continue after the extension,
						// such as ca.crt.old.
						filter = "*.crt*";
						title = GlossaryRes.Certificate;
						break;
					case 1:
						filename = this.SslCert;
						filter = "*.crt*";
						title = GlossaryRes.Certificate;
						break;
					case 2:
						filename = this.SslKey;
						filter = "*.pem*;*.key*";
						title = "Private Key";
						break;
					default:
						throw new InvalidOperationException("Unknown the type of certificate.");
				}
				ofd.FileName = filename;
				// Builds a two-entry filter, for example "Certificate (*.crt*)|*.crt*|All files
				// (*.*)|*.*", where index 1 is the typed filter and 2 is all files.
				ofd.Filter = String.Format("{1} ({0})|{0}|All files (*.*)|*.*", filter, title);
				if (String.IsNullOrEmpty(filename))
					ofd.FilterIndex = 1;
				else
				{
					// For example, key.pem gives ".pem", which "*.pem*;*.key*" contains, so the
					// typed filter stays selected. key.der gives ".der", which it does not
					// contain, so index 2 is used. A name without an extension gives an empty
					// string, which Contains always finds.
					string extension = Path.GetExtension(filename);
					// A current file whose extension is not in the filter opens with "All files"
					// selected so it stays visible.
					if (!filter.Contains(extension))
						ofd.FilterIndex = 2;
				}

				// Only OK writes back, and the same idx picks the property, since invalid values
				// already threw above. The setter notifies so the bound box shows the new path.
				if (ofd.ShowDialog() == DialogResult.OK)
					switch (idx)
					{
						case 0:
							this.SslCACert = ofd.FileName;
							break;
						case 1:
							this.SslCert = ofd.FileName;
							break;
						case 2:
							this.SslKey = ofd.FileName;
							break;
					}
			}

			#region Implementation of INotifyPropertyChanged

			public event PropertyChangedEventHandler PropertyChanged;

			/// <summary>
			/// The names passed here match the DataMember strings used by the constructor's
			/// bindings.
			/// </summary>
			private void Notify(string name)
			{
				if (this.PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs(name));
			}

			#endregion

			/// <summary>
			/// Backing fields. SetProps reads enabled directly rather than through the property.
			/// </summary>
			bool enabled;
			string sslCACert;
			string sslCert;
			string sslKey;
			string sslCipherList;
		}

		#endregion Props classes

	}
}
