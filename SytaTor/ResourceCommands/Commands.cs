/*
 * Two command types for the start page: one swaps the theme dictionary in a resource dictionary,
 * the other finds a shell command by two identifiers and invokes it when it exists.
 */
using System;
using System.Windows;
using Devart.Shell;
using Devart.Shell.Common;
using ICommand = Devart.Shell.ICommand;

namespace ResourceCommands
{
  internal class ResourceDictionaryCommand : CommandBase
  {
    private string themeSource;

    private ResourceDictionary Resources { get; set; }

    public ResourceDictionaryCommand(ResourceDictionary resources, string themeSource)
    {
      this.Resources = resources;
      this.themeSource = themeSource;
    }

    public override void Execute(object value)
    {
      // The theme path is treated as a relative URI.
      var theme = new ResourceDictionary();
      theme.Source = new Uri(this.themeSource, UriKind.Relative);
      // Clearing first leaves exactly one merged theme, so earlier themes stop affecting lookups.
      Resources.MergedDictionaries.Clear();
      Resources.MergedDictionaries.Add(theme);
      base.Execute(value);
    }
  }
}

namespace Commands
{
  internal class FindAndInvokeCommand : CommandBase
  {
    private string workflowGuid;
    private string projectOrGraphGuid;

    public FindAndInvokeCommand(string projectOrGraphGuid, string workflowGuid)
    {
      this.workflowGuid = workflowGuid;
      this.projectOrGraphGuid = projectOrGraphGuid;
    }

    public override void Execute(object value)
    {
      // The identifiers are passed in the order workflow, then project or graph, which is the
      // reverse of the constructor's parameter order.
      ICommand command = ServiceManager.Commands.FindCommand(workflowGuid, projectOrGraphGuid);
      if (command != null)
      {
        ServiceManager.Commands.InvokeCommand(command, null);
      }
    }
  }
}
