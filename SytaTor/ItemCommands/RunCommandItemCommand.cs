/*
 * Runs the shell command that a clicked start-page command item names, and shows the wait
 * indicator while the command runs.
 */
using Devart.Shell.Common;

namespace ItemCommands
{
  using Devart.Shell;

  internal class RunCommandItemCommand : CommandBase
  {
    public override void Execute(object value)
    {
      var item = (RecentFiles2.RecentFileItem)value;
      // The item's subtitle and tooltip identify the command; if no command is found, a click does
      // nothing.
      var command = ServiceManager.Commands.FindCommand(item.GetSubtitle(), item.GetTooltip());
      if (command != null)
      {
        ServiceManager.Wait.Start();
        try
        {
          ServiceManager.Commands.InvokeCommand(command, null);
        }
        finally
        {
          ServiceManager.Wait.Stop();
        }
      }
    }
  }
}
