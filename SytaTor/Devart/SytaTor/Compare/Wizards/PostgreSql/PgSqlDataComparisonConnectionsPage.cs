/*
 * This is the PostgreSQL connections page of the data comparison wizard. For provider-source
 * destinations it builds PostgreSQL metadata providers, and it creates a PostgreSQL source/target
 * control. It also tracks whether the mapping changed between loading the page and saving it.
 */
using System;
using Devart.SytaTor.Common;
using Devart.SytaTor.Controls;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.SytaTor.Compare.Wizards;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Utils;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.Compare.Wizards.PostgreSql
{
  public class PgSqlDataComparisonConnectionsPage : DataComparisonConnectionsPage
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
      public PgSqlDataComparisonConnectionsPage(IWizard wizard)      
    : base(wizard)
    {}

    protected override StorageTypes SupportedTypes
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
	get
      { return base.SupportedTypes; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void LoadStateInternal(bool reload)
    {
      base.LoadStateInternal(reload);
      // The flag is cleared after the base load, so only changes made after the page loads lead
      // SaveState to request a reload.
      sourceTargetControl.MappingChanged = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SaveState()
    {
      base.SaveState();
      // A changed mapping ORs ReloadDataDefinitions into the controller's operations, which keeps
      // any flags already set.
      if (sourceTargetControl.MappingChanged)
      {
        ((DataComparisonWizard) Wizard).Controller.CompareOperations |= CompareOperationType.ReloadDataDefinitions;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override IMetadataProvider CreateMetadataProvider(IDestination destination)
    {
      Tracer.WriteInfoLine("ConnectionsPage: Create metadata provider, type = {0}", destination.Type);
      if (destination.Type == StorageTypes.ProviderSource)
      {
        // If the connection property is missing or is not an IDataConnection, null connection
        // support is passed along with the name.
        var dataConnection = destination.GetProperty(DestinationProperty.Connection) as IDataConnection;
        return new PgSqlDatabaseMetadataProvider((string) destination.GetProperty(DestinationProperty.Name), dataConnection != null ? dataConnection.ConnectionSupport : null);
      }
      // Every other storage type uses the base provider.
      return base.CreateMetadataProvider(destination);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override SourceTargetControl CreateSourceTargetControl()
    {
      return new PgSqlSourceTargetControl(SupportedTypes, ((DataComparisonWizard) Wizard).Provider, ((DataComparisonWizard) Wizard).Controller.AllowEditConnections);
    }
  }
}
