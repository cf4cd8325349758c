using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using DevExpress.XtraEditors;

namespace Devart.SytaTor
{
	/// <summary>
	/// The rename dialog's base: where the object stands, its new name and the rename's options
	/// (comments, overloads, preview, strings), with OK and Cancel. A change of the name runs
	/// OnRenameTextChanged, which enables OK for a name that is not empty; OK runs OnApply. Names are
	/// validated with the name converter of the container (the provider's).
	/// </summary>
	public class RenameForm : SizeableDialog
	{
		protected readonly IIocContainer container;
		protected readonly ISchemaObjectNameConverter nameConverter;
		protected TextEdit edLocation;
		protected TextEdit edRename;
		protected CheckEdit chkComments;
		protected CheckEdit chkOverloads;
		protected CheckEdit chkPreview;
		protected CheckEdit chkStrings;
		protected SimpleButton btOk;
		protected SimpleButton btCancel;

		public RenameForm(IIocContainer container)
		{
			this.container = container;
			nameConverter = container.Resolve<ISchemaObjectNameConverter>();
			Options = new RenameOptions();
			Text = "Rename";
			MinimizeBox = MaximizeBox = false;
			LayoutInfo = Devart.Shell.Common.Utils.LayoutInfo.Left | Devart.Shell.Common.Utils.LayoutInfo.Right;
			ClientSize = new Size(395, 210);
			AnchorStyles across = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(new Label { Text = "Location:", Location = new Point(9, 9), AutoSize = true });
			edLocation = new TextEdit { Location = new Point(9, 25), Width = 377, Anchor = across };
			edLocation.Properties.ReadOnly = true;
			Controls.Add(edLocation);
			Controls.Add(new Label { Text = "&New name:", Location = new Point(9, 50), AutoSize = true });
			edRename = new TextEdit { Location = new Point(9, 66), Width = 377, Anchor = across };
			edRename.TextChanged += delegate
			{
				Options.NewName = edRename.Text;
				OnRenameTextChanged();
			};
			Controls.Add(edRename);
			chkComments = AddOption("Rename in &comments", 0);
			chkOverloads = AddOption("Rename &overloads", 1);
			chkPreview = AddOption("&Preview changes", 2);
			chkStrings = AddOption("Rename in &strings", 3);
			btOk = new SimpleButton { Text = GlossaryRes.OkButton, Size = new Size(75, 23), Location = new Point(230, 178), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Enabled = false };
			btOk.Click += delegate
			{
				OnApply();
				DialogResult = DialogResult.OK;
			};
			btCancel = new SimpleButton { Text = GlossaryRes.CancelButton, Size = new Size(75, 23), Location = new Point(311, 178), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
			Controls.Add(btOk);
			Controls.Add(btCancel);
			AcceptButton = btOk;
			CancelButton = btCancel;
		}

		CheckEdit AddOption(string text, int row)
		{
			CheckEdit option = new CheckEdit { Text = text, Location = new Point(9, 92 + row * 20) };
			option.Properties.AutoWidth = true;
			Controls.Add(option);
			return option;
		}

		/// <summary>
		/// The old and new name and the options the user chose.
		/// </summary>
		public RenameOptions Options { get; private set; }

		protected virtual void OnRenameTextChanged()
		{
			btOk.Enabled = !string.IsNullOrEmpty(Options.NewName);
		}

		/// <summary>
		/// Takes the options from the dialog; a subclass renames.
		/// </summary>
		protected virtual void OnApply()
		{
			Options.RenameInComments = chkComments.Checked;
			Options.RenameOverloads = chkOverloads.Checked;
			Options.Preview = chkPreview.Checked;
			Options.RenameInStrings = chkStrings.Checked;
		}
	}

	/// <summary>
	/// What a rename dialog asks: the old and the new name and where else to rename.
	/// </summary>
	public class RenameOptions
	{
		public string OldName { get; set; }

		public string NewName { get; set; }

		public bool RenameInComments { get; set; }

		public bool RenameOverloads { get; set; }

		public bool Preview { get; set; }

		public bool RenameInStrings { get; set; }
	}
}
