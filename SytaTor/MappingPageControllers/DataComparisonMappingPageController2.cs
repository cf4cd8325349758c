/*
 * This mapping page controller for PostgreSQL data comparison adds a map-owners command. It
 * listens to the comparison's schema mapping events to set a change flag, and it opens the owners
 * mapping form on request. After the form closes, it restarts the mapping if the flag was set. The
 * subscription starts in Initialize, ends in Dispose, and is paused while the mapping restarts.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.Compare.Wizards.PostgreSql;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.Shell;
using Devart.SytaTor;

namespace MappingPageControllers
{
  class DataComparisonMappingPageController2 : DataComparisonMappingPageController
  {
    /// <summary>
    /// Either schema mapping event sets this flag. It is cleared only in OnMapOwners, after the
    /// mapping has been restarted.
    /// </summary>
    bool mappingChanged;

    [MethodImpl(MethodImplOptions.NoInlining)]
      public DataComparisonMappingPageController2(IIocContainer container)    
      : base(container)
    {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override  void Dispose(bool disposing)    
    {
      // Removing the handlers means the comparison's schema mapping no longer holds delegates that
      // point to this controller.
      if (disposing)
      {
        PgSqlDataComparison comparison = Comparison as PgSqlDataComparison;
        if (comparison != null)
        {
          SubscribeSchemaMappingEvents(comparison, false);
        }
      }
      base.Dispose(disposing);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override  void Initialize(Devart.SytaTor.Wizards.SytaTorWizard wizard, DatabaseComparisonMappingPage page, DataComparison dataComparison, IMessageService messageService)    
    {
      base.Initialize(wizard, page, dataComparison, messageService);
      ((PgSqlDataComparisonMappingPage) page).MapOwners += new EventHandler(OnMapOwners);

      // A comparison that is not a PgSqlDataComparison gets no schema mapping handlers.
      PgSqlDataComparison comparison = dataComparison as PgSqlDataComparison;
      if (comparison != null)
      {
        SubscribeSchemaMappingEvents(comparison, true);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual  void RestartMapping(bool reload, ResetMapType resetMapType)    
    {
      PgSqlDataComparison comparison = Comparison as PgSqlDataComparison;
      try
      {
        // The handlers are detached while StartMapping runs, so events it raises do not set
        // mappingChanged. The finally block reattaches them even if StartMapping throws.
        SubscribeSchemaMappingEvents(comparison, false);
        StartMapping(reload, resetMapType);
      }
      finally
      {
        SubscribeSchemaMappingEvents(comparison, true);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override  void UpdateToolbar()    
    {
      base.UpdateToolbar();
      PgSqlDataComparison comparison = Comparison as PgSqlDataComparison;
      // The owners button is enabled only when no comparison is running and at least one source or
      // target schema exists. For example, 0 source and 2 target schemas enables it.
      Page.EnableToolBarButton(PgSqlDataComparisonMappingPage.CmdMapOwners,!comparison.IsRunning && (comparison.SchemaMapping.MappingData.SourceSchemas.Count > 0 || comparison.SchemaMapping.MappingData.TargetSchemas.Count > 0));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
      void SubscribeSchemaMappingEvents(PgSqlDataComparison comparison, bool subscribe)      
    {
      if (subscribe)
      {
        comparison.SchemaMapping.MappingChanged += new System.EventHandler<System.EventArgs>(OnSchemaMappingChanged);
        comparison.SchemaMapping.Reset += new System.EventHandler<System.EventArgs>(OnSchemaMappingReset);
      }
      else 
      {
        // Removing a newly created delegate works because delegates for the same method on the
        // same instance compare equal.
        comparison.SchemaMapping.MappingChanged -= new System.EventHandler<System.EventArgs>(OnSchemaMappingChanged);
        comparison.SchemaMapping.Reset -= new System.EventHandler<System.EventArgs>(OnSchemaMappingReset);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
      void OnSchemaMappingChanged(object sender, System.EventArgs args)      
    {
      mappingChanged = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
      void OnSchemaMappingReset(object sender, System.EventArgs args)      
    {
      // A reset of the schema mapping counts as a change, just like MappingChanged.
      mappingChanged = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
      void OnMapOwners(object sender, System.EventArgs args)      
    {
      // Comparisons of another type return early. Otherwise CompareOperations is set to exactly
      // ReloadData, dropping other flags, before the form opens, whatever the user does in it.
      PgSqlDataComparison comparison = Comparison as PgSqlDataComparison;
      if (comparison == null)      
      {return;
      }
      ((DataComparisonWizard)ComparisonWizard).Controller.CompareOperations = CompareOperationType.ReloadData;
      MappingOwnersForm form = CreateForm<MappingOwnersForm>();
      form.Initialize(comparison, comparison.SchemaMapping, new DataMappingOwnersControl(Page.SourceToTarget), null);
      // ShowDialog blocks until the form closes, so mappingChanged then reflects the edits made in
      // the form.
      form.ShowDialog(Page);
      Page.Invalidate();
      if (mappingChanged)
      {
        // The mapping restarts with reload true and reset type 0. The flag is cleared afterwards
        // so the next dialog starts fresh.
        RestartMapping(true, 0);
        mappingChanged = false;
      }
    }
  }
}
