/*
 * Options page that shows and edits the "CheckUpdatesOnStartup" value of the "Shell" options
 * group. The constructor builds the controls, then swaps in resource texts. LoadToControls opens
 * an edit session and reads the value into the checkbox. ApplyChanges writes it back and commits,
 * while DiscardChanges closes the session without saving.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Controls;
using Devart.SytaTor;

namespace GeneralOptions
{
    internal class GeneralOptionsControl : BaseOptionsControl
    {
        private LabelControl lbSettingsPan;
        private CheckEdit chkCheckUpdatesOnStartup;
        private TableLayoutPanel layoutPanel;
        /// <summary>
        /// Edit session from LoadToControls; it stays null until that call, so ApplyChanges before
        /// it would throw.
        /// </summary>
        private IOptionGroup _group;
        private IContainer _components;

        /// <summary>
        /// Options page for the Shell group's weekly update check setting.
        /// </summary>
        public GeneralOptionsControl()
        {
            InitializeComponent();
            InitializeLocalizableComponent();
            // The checkbox starts hidden and is shown only in the standalone IDE, so other hosts
            // never see it.
            if (ServiceManager.Shell.IdeType == IdeType.Standalone)
            {
                chkCheckUpdatesOnStartup.Visible = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _components != null)
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override string HelpKeyword => CommonHelpKeywords.OptionsEnvironment;

        /// <summary>
        /// Opens an edit session on the "Shell" group that ApplyChanges or DiscardChanges must
        /// close; both assume this ran first.
        /// </summary>
        public override void LoadToControls()
        {
            _group = ServiceManager.Options.StartEditGroup("Shell");
            // Unboxing throws if the stored value is missing or not a bool.
            chkCheckUpdatesOnStartup.Checked = (bool)_group.GetValue("CheckUpdatesOnStartup");
        }

        public override void ApplyChanges()
        {
            // The value goes into the open edit group and is stored only when FinishEditGroup
            // commits it.
            _group.SetValue("CheckUpdatesOnStartup", chkCheckUpdatesOnStartup.Checked);
            // Passing true commits the value set above; DiscardChanges passes false so the edit is
            // dropped.
            ServiceManager.Options.FinishEditGroup("Shell", true);
        }

        public override void DiscardChanges()
        {
            base.DiscardChanges();
            ServiceManager.Options.FinishEditGroup("Shell", false);
        }

        /// <summary>
        /// Init and layout are suspended until every property is set, so layout runs once at the
        /// end; of the six rows, only the last is percent-sized and takes the spare height, which
        /// keeps the label and checkbox at the top.
        /// </summary>
        private void InitializeComponent()
        {
            lbSettingsPan = new LabelControl();
            chkCheckUpdatesOnStartup = new CheckEdit();
            layoutPanel = new TableLayoutPanel();
            ((ISupportInitialize)chkCheckUpdatesOnStartup).BeginInit();
            ((ISupportInitialize)chkCheckUpdatesOnStartup.Properties).BeginInit();
            layoutPanel.SuspendLayout();
            SuspendLayout();

            lbSettingsPan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lbSettingsPan.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            lbSettingsPan.Appearance.Options.UseFont = true;
            lbSettingsPan.AutoSizeMode = LabelAutoSizeMode.Vertical;
            lbSettingsPan.LineLocation = LineLocation.Bottom;
            lbSettingsPan.LineVisible = true;
            lbSettingsPan.Location = new Point(0, 0);
            lbSettingsPan.Margin = new Padding(0, 0, 0, 8);
            lbSettingsPan.Name = "lbSettingsPan";
            lbSettingsPan.Size = new Size(408, 13);
            lbSettingsPan.TabIndex = 0;
            lbSettingsPan.Text = "Application";

            chkCheckUpdatesOnStartup.Location = new Point(8, 21);
            chkCheckUpdatesOnStartup.Margin = new Padding(8, 0, 0, 8);
            chkCheckUpdatesOnStartup.Name = "chkCheckUpdatesOnStartup";
            chkCheckUpdatesOnStartup.Properties.AutoWidth = true;
            chkCheckUpdatesOnStartup.Properties.Caption = "&Check updates on startup once a week";
            chkCheckUpdatesOnStartup.Size = new Size(209, 19);
            chkCheckUpdatesOnStartup.TabIndex = 1;
            chkCheckUpdatesOnStartup.Visible = false;

            layoutPanel.ColumnCount = 1;
            layoutPanel.ColumnStyles.Add(new ColumnStyle());
            layoutPanel.Controls.Add(lbSettingsPan, 0, 0);
            layoutPanel.Controls.Add(chkCheckUpdatesOnStartup, 0, 1);
            layoutPanel.Dock = DockStyle.Fill;
            layoutPanel.Location = new Point(0, 0);
            layoutPanel.Name = "layoutPanel";
            layoutPanel.RowCount = 6;
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layoutPanel.Size = new Size(408, 292);
            layoutPanel.TabIndex = 0;
            Controls.Add(layoutPanel);
            Name = "EnvGeneralOptions";
            ((ISupportInitialize)chkCheckUpdatesOnStartup.Properties).EndInit();
            ((ISupportInitialize)chkCheckUpdatesOnStartup).EndInit();
            layoutPanel.ResumeLayout(false);
            layoutPanel.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Runs after InitializeComponent so the resource strings replace the designer's literal
        /// texts.
        /// </summary>
        private void InitializeLocalizableComponent()
        {
            lbSettingsPan.Text = CommonServicesRes.EnvGeneralOptions_lbSettingsPan_Text;
            chkCheckUpdatesOnStartup.Properties.Caption = CommonServicesRes.EnvGeneralOptions_chkCheckUpdatesOnStartup_Text;
        }
    }
}
