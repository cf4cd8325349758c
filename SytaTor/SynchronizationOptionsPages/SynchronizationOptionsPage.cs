/*
 * This is the options page of the PostgreSQL data synchronization wizard, with the options id
 * "PgSqlDataSynchronization". It is shown in a grid with descriptions, and CanBackup is false.
 * Saving it also calls DatabaseSynchronizationWizard.ChangeSequence.
 */
using Devart.Shell;
using Devart.Shell.Common;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.Compare;

namespace SynchronizationOptionsPages
{
  class SynchronizationOptionsPage : DataSynchronizationOptionsPage
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
      public SynchronizationOptionsPage(IWizard wizard)      : base(wizard)
    {
      InitializeComponent();
      SuspendLayout();
      // The edit control takes the page size that InitializeComponent has just set, 500 by 430.
      optionsEditControl.Size = Size;
      ResumeLayout(false);
      PerformLayout();
    }

    protected override string OptionsId
    {
      [MethodImpl(MethodImplOptions.NoInlining)] 
      get
      { return "PgSqlDataSynchronization"; }
    }

    protected override bool ShowDescription
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      { return true; }
    }

    protected override bool ShowInGrid
    {
      [MethodImpl(MethodImplOptions.NoInlining)] 
      get
      { return true; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SaveState()
    {
      base.SaveState();
      // ChangeSequence runs only after the base has saved the options.
      DatabaseSynchronizationWizard.ChangeSequence();
    }

    protected override bool CanBackup
    {
      [MethodImpl(MethodImplOptions.NoInlining)] 
      get
      { return false; }
    }

    /// <summary>
    /// Sets both the size and the minimum size to 500 by 430, so the page cannot be shrunk below
    /// that. The constructor reads Size after this call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void InitializeComponent()
    {
      SuspendLayout();
      Size = new Size(500, 430);
      MinimumSize = new System.Drawing.Size(500, 430);
      Name = "SqlDataSynchronizationOptionsPage";
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
