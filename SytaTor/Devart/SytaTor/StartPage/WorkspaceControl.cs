/*
 * Builds a start-page panel with clickable action links and an "At startup" combo box that mirrors
 * the shell's StartupAction option. The constructor fills both lists and shrinks the layout to fit
 * the number of links. Fill must run once before the combo box reads the option or saves
 * selections, and it subscribes to OptionsChanged, which Dispose removes. The filled flag stops
 * selection changes made by code from being written back to the options. WndProc routes all
 * painting through the assigned frame, so Frame must be set before the control paints.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

using Devart.Common;
using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Shell.Controls;
using Devart.Shell.Studio;
using Devart.SytaTor.Studio;

using Devart.SytaTor.Resources;

namespace Devart.SytaTor.StartPage
{
  internal sealed class WorkspaceControl : Control, IContentControl
  {
    // Methods
    public WorkspaceControl()
    {
      // Strings are applied after the controls exist, replacing the fixed label text set during
      // component setup.
      this.InitializeComponent();
      this.InitializeStrings();
                                
      // Items
      this.lbxActions.Items.Add(new ItemLink(StudioSR.StartPageShowDataComparisonWizard, ActionShowDataComparisonWizard, 1509));
      this.lbxActions.Items.Add(new ItemLink(SR.ExecuteScriptCaption, ActionExecuteScript, 1017));
      this.lbxActions.Items.Add(new ItemLink(StudioSR.WorkspaceControl_NewSqlDocument, ActionNewSql, 1000));
      

      // Startup Options

      this.cbStart.Items.Add(new StartupItem(StartupAction.ShowStartupPage, StudioSR.StartPageShowStartPage));

      // The load-last-project choice is offered only when the projects module is registered, so an
      // item's position can vary and later lookups match by Action rather than by index.
      if (ServiceManager.Modules.IsModuleRegistered(CommonModules.ProjectsGuid))
        this.cbStart.Items.Add(new StartupItem(StartupAction.LoadLastProject, StudioSR.StartPageLoadLastProject));
     
      this.cbStart.Items.Add(new StartupItem(StartupAction.ShowDataComparison, StudioSR.StartPageShowDataComparisonWizard));
      this.cbStart.Items.Add(new StartupItem(StartupAction.CreateNewSql, StudioSR.StartPageCreateSql));
      this.cbStart.Items.Add(new StartupItem(StartupAction.ShowEmptyEnvironment, StudioSR.StartPageShowEmpty));
      
      // This fires SelectedIndexChanged, but filled is still false, so nothing is written to the
      // options.
      this.cbStart.SelectedIndex = 0;
      
      if (WinUtils.SystemHasLargeFonts)
      {
        WinUtils.FixFPU();
        // With large system fonts the label gets a fixed pixel font and both controls move up one
        // pixel; these positions are then shifted again by the adjustment below.
        this.lbStart.Font = new Font("Arial", 11.5f, FontStyle.Regular, GraphicsUnit.Pixel);
        this.lbStart.Location = new Point(0, 78);
        this.cbStart.Location = new Point(0, 95);
      }

      // The list is sized to show exactly its items plus 10 pixels of padding.
      this.lbxActions.Height = this.lbxActions.ItemHeight * this.lbxActions.Items.Count + 10;

      // The layout is built for four links, so the gap is 4h - (n*h + 10) + 10 = (4 - n)*h. With
      // three items and ItemHeight 20 the list is 70 high, the shift is 20, and the control
      // shrinks from 120 to 100.
      int height = this.lbxActions.ItemHeight * 4 - this.lbxActions.Height + 10;
      this.lbStart.Top -= height;
      this.cbStart.Top -= height;
      this.Height -= height;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // This matches the subscription made in Fill.
        ServiceManager.Options.OptionsChanged -= new System.EventHandler<OptionsChangedEventArgs>(this.Options_OptionsChanged);
      }

      base.Dispose(disposing);
    }

    // Properties
    public Size MinimalSize
    {
      get
      {
        // The constructor has already reduced this size to fit the link count.
        return this.Size;
      }
    }
    public IFrameControl Frame
    {
      get
      {
        return this.frame;
      }
      set
      {
        this.frame = value;
      }
    }

    public event EventHandler ContentResized;

    // Methods
    public void Fill()
    {
      
      // Repeated calls do nothing, so the OptionsChanged handler is never attached twice.
      if (this.filled) 
        return;

      this.UpdateStartupActionCombo();
      ServiceManager.Options.OptionsChanged += new System.EventHandler<OptionsChangedEventArgs>(this.Options_OptionsChanged);
      // The flag is set only after the combo box is synced, so that first selection is not saved
      // back.
      this.filled = true;
    }

    private void UpdateStartupActionCombo()
    {
      // If the stored action has no matching item, for example the load-last-project choice when
      // that item was not added, the selection is cleared to -1.
      StartupAction action = (StartupAction)ServiceManager.Options.GetValue("Shell", "StartupAction");
      int index = 0;
      for (; index < this.cbStart.Items.Count; index++)
      {
        if (((StartupItem)this.cbStart.Items[index]).Action == action)
          break;
      }

      if (index < this.cbStart.Items.Count)
        this.cbStart.SelectedIndex = index;
      else 
        this.cbStart.SelectedIndex = -1;      
    }

    protected override void WndProc(ref Message m)
    {
      switch (m.Msg)
      {
        case NativeMethods.WM_PAINT:
        {
          Rectangle updateRegionBounds = Rectangle.Empty;
          // A zero result means there is no update region, so the message falls through to the
          // base handler.
          if (UnsafeNativeMethods.GetUpdateRect(this.Handle, ref updateRegionBounds, 0) != 0)
          {
            NativeMethods.PAINTSTRUCT ps = new NativeMethods.PAINTSTRUCT();
            IntPtr hDC = UnsafeNativeMethods.BeginPaint(this.Handle, ref ps);
            if (hDC != IntPtr.Zero)
            {
              Graphics g = Graphics.FromHdc(hDC);
              // The whole client area is redrawn through the frame, not just the update rectangle.
              this.frame.DrawBackground(this, g, new Rectangle(Point.Empty, this.Size), Point.Empty);
              // The Graphics wraps the DC from BeginPaint, so it is disposed before EndPaint
              // releases that DC.
              g.Dispose();
            }
            UnsafeNativeMethods.EndPaint(this.Handle, ref ps);
            m.Result = (IntPtr)0;
            return;
          }
          break;
        }

        case NativeMethods.WM_ERASEBKGND:
          // The background is not erased here, because WM_PAINT has the frame draw it.
          m.Result = (IntPtr)0;
          return;

      }
      base.WndProc(ref m);
    }
        	
    private void InitializeComponent()
    {
      this.lbStart = new CustomLabel();
      this.cbStart = new System.Windows.Forms.ComboBox();
      this.lbxActions = new ContentListBox();
            this.SuspendLayout();
      
      // 
      // lbActions
      // 
      this.lbxActions.Name = "lbActions";
      this.lbxActions.Location = new Point(0, 0);
      this.lbxActions.Size = new System.Drawing.Size(190, 52);
      this.lbxActions.TabIndex = 0;
      this.lbxActions.ItemClick += new ItemNotificationHandler(this.lbActions_ItemClick);
      this.lbxActions.DrawItemBackground += new DrawItemBackgroundHandler(this.lbActions_DrawItemBackground);
      
      this.lbxActions.OpenLinksByDefault = true;
      this.lbxActions.WatchMouseMovement = true;
      this.lbxActions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
       
      this.lbxActions.Appearance.ForeColor = Color.FromArgb(82, 127, 189);

      //lbStart
      this.lbStart.AutoSize = true;
      this.lbStart.Location = new Point(0, 79);
      this.lbStart.Name = "lbStart";
      this.lbStart.TabIndex = 4;
      this.lbStart.PaintBackground += new PaintEventHandler(this.label_PaintBackground);
      this.lbStart.Text = "At startup:";
      
      //cbStart
      this.cbStart.Location = new Point(0, 96);
      this.cbStart.Name = "cbStart";
      this.cbStart.Size = new System.Drawing.Size(190, 21);
      this.cbStart.TabIndex = 5;
      this.cbStart.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbStart.BackColor = Color.White;
      this.cbStart.SelectedIndexChanged += new EventHandler(this.cbStart_SelectedIndexChanged);
      
      // WorkspaceControl
      this.Name = "WorkspaceControl";
      this.BackColor = Color.White;
      this.Size = new System.Drawing.Size(190, 120);
      this.TabStop = false;
      
      //Controls
      this.Controls.Add(this.cbStart);
      this.Controls.Add(this.lbStart);
      this.Controls.Add(this.lbxActions);
      
      this.ResumeLayout(false);
    }

    private void InitializeStrings()
    {
      this.lbStart.Text = StudioRes.WorkspaceControl_lbStart_Text; 
    }
  
    private void lbActions_DrawItemBackground(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
    {
      this.frame.DrawBackground((Control)sender, e.Graphics, e.Bounds, Point.Empty);
      // Setting Handled stops the list box from drawing its own item background over the frame's.
      e.Handled = true;
    }

    private bool lbActions_ItemClick(int index)
    {
      ItemLink link = this.lbxActions.Items[index] as ItemLink;

      // The link's string picks the command; a string that matches no branch does nothing, and the
      // click is still reported as handled.
      if (link.Link == ActionNewConnection)
        this.CreateNewConnection();
      else if (link.Link == ActionNewSql)
        this.CreateNewSqlDocument();
      else if (link.Link == ActionNewQuery)
        this.CreateNewQueryBuilder();
      else if (link.Link == ActionCreateSnapshot)
        this.CreateSnapshot();
      else if (link.Link == ActionExecuteScript)
        this.ExecuteScript();
      else if (link.Link == ActionShowDataComparisonWizard)
        this.ShowDataComparisonWizard();
      
      return true;     
    }

    private void CreateNewConnection()
    {
      ServiceManager.Commands.InvokeCommand("NewConnection", "SytaTor", null);
    }

    private void CreateNewSqlDocument()
    {
      ServiceManager.Commands.InvokeCommand("NewSql", "Standard", null);
    }
    
    private void CreateNewQueryBuilder()
    {
      ServiceManager.Commands.InvokeCommand("NewQuery", "Standard", null);
    }

    private void ShowDataComparisonWizard()
    {
      ServiceManager.Commands.InvokeCommand("DataComparison", "DatabaseCompare", null);
    } 

    private void CreateSnapshot()
    {
      ServiceManager.Commands.InvokeCommand("NewSchemaSnapshot", "DatabaseCompare", null);
    }

    private void ExecuteScript()
    {
      ServiceManager.Commands.InvokeCommand("ExecuteScript", "Database", null); 
    }

    private void label_PaintBackground(object sender, PaintEventArgs e)
    {
      this.frame.DrawBackground((Control)sender, e.Graphics, e.ClipRectangle, Point.Empty);
    }

    private void cbStart_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Selections are saved only after Fill, and not while Options_OptionsChanged is resyncing
      // the combo box.
      if (this.filled)
      {
        int index = this.cbStart.SelectedIndex;
        if (index >= 0 && index < this.cbStart.Items.Count)
        {
          StartupAction startupAction = ((StartupItem)this.cbStart.Items[index]).Action;
          ServiceManager.Options.SetValue("Shell", "StartupAction", startupAction);
        }
      }
    }
  
    private void Options_OptionsChanged(object sender, OptionsChangedEventArgs e)
    {
      // Changes to other option groups are ignored.
      if (e.OptionGroupId == "Shell" && this.filled)
      {
        StartupAction? actionInCombo = null;

        int index = this.cbStart.SelectedIndex;
        if (index >= 0 && index < this.cbStart.Items.Count)
        {
          actionInCombo = ((StartupItem)this.cbStart.Items[index]).Action;
        }
            
        StartupAction action = (StartupAction)e.OptionGroup.GetValue("StartupAction");

        // The combo box is resynced only when its selection is empty or differs from the stored
        // value. The flag is cleared during the resync so the resulting selection change is not
        // saved back.
        if (!actionInCombo.HasValue || actionInCombo.Value != action)
        {
          this.filled = false;
          this.UpdateStartupActionCombo();         
          this.filled = true;
        }
      }
    }

    // Nested Types
    private class StartupItem
    {
      // Fields
      private StartupAction action;
      /// <summary>
      /// The combo box displays this text through ToString.
      /// </summary>
      private string text;

      // Methods
      public StartupItem(StartupAction action, string text)
      {
        this.action = action;
        this.text = text;
      }

      public override string ToString()
      {
        return this.text;
      }

      // Properties
      public StartupAction Action
      {
        get
        {
          return this.action;
        }
      }
    }

   
    // Fields
    private IFrameControl frame;
    private ContentListBox lbxActions;
    private CustomLabel lbStart;
    private System.Windows.Forms.ComboBox cbStart;
    /// <summary>
    /// This is false until Fill runs and is cleared briefly during a resync;
    /// cbStart_SelectedIndexChanged writes the option only while it is true.
    /// </summary>
    private bool filled = false;
    
    /// <summary>
    /// These values are the link strings stored in ItemLink and compared in lbActions_ItemClick.
    /// </summary>
    private const string ActionNewConnection = "connection";
    private const string ActionNewSql = "sqldocument";
    private const string ActionNewQuery = "querybuilder";
    private const string ActionSecurityManager = "security";
    private const string ActionBackupDatabase = "backupdb";
    private const string ActionShowComparisonWizard = "comparisonwizard";
    private const string ActionShowDataComparisonWizard = "datacomparisonwizard";
    private const string ActionCreateSnapshot = "createsnapshot";
    private const string ActionExecuteScript = "executescript";
  }
}
