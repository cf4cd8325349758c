/*
 * A dialog for mapping source schemas to target schemas. Initialize loads the schema lists and
 * puts the editing control into the dialog. The control's choices are written to the mapping only
 * when the dialog closes with OK, so Cancel leaves the mapping as it was.
 */
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The Map Schemas dialog of the comparison wizard: OK gives the comparison's schema mapping
	/// the schemas the user mapped.
	/// </summary>
	public class MappingOwnersForm : SizeableDialog
	{
		ISchemaMapping mapping;
		DataMappingOwnersControl control;

		public MappingOwnersForm()
		{
			Text = GlossaryRes.SchemaMapping;
			ClientSize = new Size(460, 320);
			Button ok = new Button { Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK }, cancel = new Button { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public void Initialize(DataComparison comparison, ISchemaMapping mapping, DataMappingOwnersControl control, object data)
		{
			this.mapping = mapping;
			this.control = control;
			// The schema lists are read only if one side's list is still empty.
			mapping.DescribeSchemas(false);
			control.Dock = DockStyle.Fill;
			Controls.Add(control);
			// Brought in front so the filled control takes the space above the docked button bar.
			control.BringToFront();
			control.Show(mapping);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				control.Apply(mapping);
			base.OnFormClosed(e);
		}
	}
}
