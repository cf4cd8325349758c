/*
 * This is the PostgreSQL data synchronization wizard. The constructor sets the provider, name and
 * size, and calls ValidateLaysense with the PostgreSQL provider id. RegisterPages adds the output,
 * options and summary pages in that order, using the PostgreSQL page types from OutputPage and
 * OptionsPage. IsWizardValid asks the user to confirm before deferring to the base check when the
 * synchronize type is 0.
 */
using System.Globalization;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.CompilerServices;
using Devart.SytaTor.Common;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Utils;
using Devart.Shell;
using Devart.SytaTor.PostgreSql;
using Devart.Shell.Wizards;
using Devart.SytaTor;
using SynchronizationOptionsPages;

namespace Devart.SytaTor.Compare.Wizards.PostgreSql
{
  public class PgSqlDataSynchronizationWizard : DatabaseSynchronizationWizard<DataComparisonObject>
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
      public PgSqlDataSynchronizationWizard(IIocContainer container)      
    : base(container)
    {
      Provider = Constants.PgSqlProviderId;
      Name =  "DataSynchronizationWizard";
      ValidateLaysense(Constants.PgSqlProviderId);
      ServiceManager.Images.GetImageIndex(2402);
	  // Adds 30 to the X of the inherited minimal-size correction and leaves Y unchanged.
	  MinimalSizeCorrection = new Point(MinimalSizeCorrection.X + 30, MinimalSizeCorrection.Y);
    }

    protected override string WizardCaption
    {
      [MethodImpl(MethodImplOptions.NoInlining)] 
      get
      { return CompareSR.DataSynchronizationWizardCaption; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void RegisterPages()
    {
			// Each page is registered with its type, page id, caption, description and help
			// keyword. Only the output page uses a PostgreSQL-specific description string.
			RegisterPage(OutputPage, "PageDatabaseSynchronizationOutput", Shell.GlossaryRes.Output, PgSqlCompareSR.DataSynchronizationOutputPage_Description, DbHelpKeywords.DataSynchronizationOutputPage);
			RegisterPage(OptionsPage, "PageDatabaseSynchronizationOptions", Shell.GlossaryRes.Options, CompareSR.DataSynchronizationOutputPage_Description, DbHelpKeywords.DataSynchronizationOptionsPage);
      RegisterPage(typeof(DatabaseSynchronizationSummaryPage<DataComparisonObject>), "PageDatabaseSynchronizationSummary", CompareSR.DataSynchronizationSummaryPage_Caption, CompareSR.DataSynchronizationSummaryPage_Description, DbHelpKeywords.DataSynchronizationSummaryPage);
    }

    protected override System.Type OutputPage
    {
      [MethodImpl(MethodImplOptions.NoInlining)] 
      get
      {
        return typeof(PgSqlDataSynchronizationOutputPage);
      }
    }

    protected override System.Type OptionsPage
    {
      [MethodImpl(MethodImplOptions.NoInlining)] 
      get
      {
        return typeof(SynchronizationOptionsPage);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
      protected override bool IsPageValid(string pageId)      
    {
      // While ImmediateExecution is set, every page reports invalid. Otherwise the base decides.
      return !ImmediateExecution && base.IsPageValid(pageId);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
      protected override bool IsWizardValid()      
    {
      DataSynchronizationOptionGroup options = Options as DataSynchronizationOptionGroup;
      // Only synchronize type 0 asks for confirmation. Other types, and options that are not a
      // DataSynchronizationOptionGroup, go straight to the base check.
      if (options != null && options.SynchronizeType == 0)
      {
        // The question names the target provider and is formatted with the invariant culture.
        string message = string.Format(CultureInfo.InvariantCulture, CompareSR.DataSynchronizationWizardConfirmation, databaseSynchronization.TargetProvider.Name);
        // If the user declines, the method returns false and the base validation never runs.
        if (!ServiceManager.Messages.AskQuestion(Window, message))
	  {
		  return false;
	  }
      }
      return base.IsWizardValid();
    }
  }
}
