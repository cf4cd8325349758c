/*
 * Drives the Options dialog inside one shell run and checks the results in a second run. The first
 * run reads the page tree's captions, sets the General page's recent-items field to 7, switches to
 * Data Comparison, sets IgnoreTrailingSpaces through that page's property grid, and clicks OK. The
 * second run reads both values back from ServiceManager.Options and then sets them to false and
 * 10. Results go into locals and are asserted only after both runs have returned.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Studio;
using Xunit;

namespace SytaTor.Tests
{
    /// <summary>
    /// Tools > Options in the running shell (under xvfb-run): its pages and groups, a value changed
    /// and kept by OK, read back by the next run.
    /// </summary>
    [Collection("ServiceManager")]
    public class OptionsTests
    {
        [Fact]
        public void OptionsDialogListsThePagesAndGroupsAndKeepsAChangedValueAcrossRuns()
        {
            string[] captions = null;
            object next = null, mruItems = null;
            RunningShell.Run(() =>
            {
                using (OptionsForm form = new OptionsForm())
                {
                    form.Load += delegate
                    {
                        // BeginInvoke posts the edits to the dialog's message loop, so they run
                        // after the Load handler has returned and ShowDialog is pumping messages.
                        form.BeginInvoke((MethodInvoker)delegate
                        {
                            TreeView tree = (TreeView)form.Controls["tree"];
                            // Flattens two tree levels, with each top-level node followed by its
                            // children, so "Environment" comes before "General", "Output" and
                            // "Documents" in the array checked at the end.
                            captions = tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).Select(n => n.Text).ToArray();
                            // General, one of the three pages that edit the Shell group together.
                            ((NumericUpDown)form.Controls["pagePanel"].Controls.Cast<Control>().Single(c => c.Controls.ContainsKey("edRecent")).Controls["edRecent"]).Value = 7;
                            // Selecting this node makes the page panel hold exactly one
                            // OptionGroupPage; the Single call on the next line depends on that.
                            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Data Comparison");
                            PropertyGrid grid = (PropertyGrid)form.Controls["pagePanel"].Controls.OfType<OptionGroupPage>().Single().Controls["grid"];
                            // Goes through TypeDescriptor so the property is set by name on the
                            // grid's selected object, whatever that object's type is.
                            TypeDescriptor.GetProperties(grid.SelectedObject)["IgnoreTrailingSpaces"].SetValue(grid.SelectedObject, true);
                            ((Button)form.Controls.Cast<Control>().Single(c => c.Controls.ContainsKey("btnOk")).Controls["btnOk"]).PerformClick();
                        });
                    };
                    form.ShowDialog();
                }
            });
            RunningShell.Run(() =>
            {
                // The dialog stored the Data Comparison value under the group
                // "PgSqlDataComparison" and the recent-items count under "Shell" as
                // "MruItemsCount".
                next = ServiceManager.Options.GetValue("PgSqlDataComparison", "IgnoreTrailingSpaces");
                mruItems = ServiceManager.Options.GetValue("Shell", "MruItemsCount");
                ServiceManager.Options.SetValue("PgSqlDataComparison", "IgnoreTrailingSpaces", false);
                ServiceManager.Options.SetValue("Shell", "MruItemsCount", 10);
            });

            Assert.Equal(new[] { "Environment", "General", "Output", "Documents", "Text Editor", "Advanced", "Data Editor", "Data Comparison", "Data Synchronization" }, captions);
            Assert.Equal(true, next);
            Assert.Equal(7, mruItems);
        }
    }
}
