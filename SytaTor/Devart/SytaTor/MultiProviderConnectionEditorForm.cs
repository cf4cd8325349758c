/*
 * Lets the user pick the provider of a new connection when none is given, through a small modal
 * list of every loaded provider.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The connection dialog when more than one provider is loaded: a new connection starts with
	/// the choice of its provider.
	/// </summary>
	internal class MultiProviderConnectionEditorForm : SqlConnectionEditorForm
	{
		protected override Guid ChooseProvider(Guid targetProvider)
		{
			// A provider already chosen skips the dialog.
			if (targetProvider != Guid.Empty)
				return targetProvider;
			using (Form form = new Form { Text = SR.ConnectionEditorChooseProvider, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(260, 70), MinimizeBox = false, MaximizeBox = false })
			{
				ComboBox providers = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 10, Top = 10, Width = 240, DisplayMember = "Value" };
				foreach (var provider in Provider.All)
					providers.Items.Add(new System.Collections.Generic.KeyValuePair<Guid, string>(provider.Key, provider.Value.DisplayName));
				// The first provider is preselected; with no providers loaded this assignment
				// throws.
				providers.SelectedIndex = 0;
				Button ok = new Button { Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK, Left = 175, Top = 40 };
				form.Controls.Add(providers);
				form.Controls.Add(ok);
				form.AcceptButton = ok;
				// Closing without OK aborts the whole edit through OperationAbortedException.
				if (form.ShowDialog(ServiceManager.Windows.DialogOwner) != DialogResult.OK)
					throw new OperationAbortedException();
				// Items are key/value pairs, so the selected item's key is the provider's Guid.
				return ((System.Collections.Generic.KeyValuePair<Guid, string>)providers.SelectedItem).Key;
			}
		}
	}
}
