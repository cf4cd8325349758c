/*
 * Edits a list of ADO.NET parameters held in a shared ArrayList. A list view shows one name per
 * parameter, and a group box edits the data type, direction, value, size and null flag of the
 * selected one. The caller assigns Parameters, then calls FillControls, which rebuilds the list
 * and picks a selection. Each selection change reloads the editors through
 * SelectedParameterChanged while loadingParam is set, so the change handlers do not write those
 * values back. Every user edit goes straight into the parameter objects and sets modified. Derived
 * classes supply new parameters and provider-specific type enums through the virtual members.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Shell.Utils;
using Devart.Shell.Controls;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.Utils;
using Devart;

namespace Devart.SytaTor
{
	/// <summary>
	/// Lookups map list view item i to parameters[i], so the two collections must always stay in
	/// the same order. Derived classes that swap the type enum should override GetDbTypeValues,
	/// GetDbType and SetDbType together, because the combo items must be the same enum type that
	/// GetDbType returns for IndexOf to find them.
	/// </summary>
	public class ParametersControl : ScalableControl
	{
		/// <summary>
		/// GetNewName appends a counter to this prefix, which gives Param1, Param2 and so on.
		/// </summary>
		private const string ParamPropertyName = "Param";

		private SimpleButton btMoveDown;
		private SimpleButton btMoveUp;
		public ListView		lvParamName;
		private System.Windows.Forms.ColumnHeader columnHeader;
		protected Button btRemove;
		protected Button btAdd;
		protected Label lbParameterName;
		protected GroupBox groupBox;
		protected Label lbSize;
		protected TextEdit edSize;
		protected CheckBox cbNull;
		protected Label lbValue;
		private Label lbDataType;
		protected Label lbDirection;
		protected TextBox edValue;
		protected ComboBox cbDirection;
		private ComboBox cbDataType;
		private ContextMenu contextMenu;
        private MenuItem miAdd;
        private MenuItem miEdit;
        private MenuItem miRemove;
        private MenuItem miSeparator;
        private MenuItem miMoveUp;
        private MenuItem miMoveDown;
		protected Button btValue;
		private System.ComponentModel.IContainer components;
		private ToolTip toolTipParameters;

		/// <summary>
		/// The setter stores the caller's ArrayList reference, so edits made here change the
		/// caller's objects directly. It must be set before FillControls, which reads Count.
		/// </summary>
		private ArrayList parameters = null;
		private bool fStoredProcedure = false;
		/// <summary>
		/// Set while the editors are filled from code, so the change handlers return early instead
		/// of writing back into the parameter and marking the control modified.
		/// </summary>
		protected bool loadingParam = false;
		private bool fEditableCollection = true;
		/// <summary>
		/// Chooses which directions FillControls prefers when it has to pick a default selection.
		/// </summary>
		private bool fAfterExecute = false;
		private bool fEditingLabel = false;
		/// <summary>
		/// Height of the Add/Remove button row plus the gap above it. It is computed once, on the
		/// first change of EditableCollection, and is then used to shrink or grow the list view.
		/// </summary>
		private int fEditControlsOffset = 0;
		/// <summary>
		/// Every edit handler sets this to true. Only the constructor resets it.
		/// </summary>
		protected bool modified ;
		/// <summary>
		/// When true together with StoredProcedure, the Remove button stays visible and enabled
		/// even though the collection is otherwise read-only.
		/// </summary>
		protected bool supportsDefaultValues;
		protected IDbConnection connection;

		public ParametersControl()
		{
			// Must run before InitializeResources, which assigns text to the controls created
			// here.
			InitializeComponents();
			InitializeResources();

            this.Font = Devart.Shell.Common.Utils.WinUtils.FontTahoma;

			lbParameterName.SendToBack();

			// Clone gives each button its own bitmap, so MakeTransparent turns the fuchsia pixels
			// transparent on that copy and not on the image held by the image service.
			btMoveUp.Image = (System.Drawing.Image) Devart.Shell.ServiceManager.Images.GetImage(67).Clone();
			((Bitmap)btMoveUp.Image).MakeTransparent (Color.Fuchsia);

			btMoveDown.Image = (System.Drawing.Image) Devart.Shell.ServiceManager.Images.GetImage(66).Clone();
			((Bitmap)btMoveDown.Image).MakeTransparent (Color.Fuchsia);

			// The list comes from the virtual GetDbTypeValues, so an override changes the offered
			// types. cbDataType is Sorted, so the items appear in display-text order, not in enum
			// order.
			Array values = GetDbTypeValues();
			for (int i = 0; i < values.Length; i++)
				cbDataType.Items.Add(values.GetValue(i));

			// Items are boxed ParameterDirection values, and the handlers cast them straight back.
			values = Enum.GetValues(typeof(ParameterDirection));
			for (int i = 0; i < values.Length; i++)
				cbDirection.Items.Add (values.GetValue(i));


			lbParameterName.SendToBack();
			lbParameterName.BackColor = System.Drawing.Color.Transparent;

			modified = false;

            ServiceManager.Windows.AdjustControlsStyle(this);

			// The designer leaves LabelEdit on, the buttons visible and fEditableCollection true,
			// so this assignment really changes state. It hides Add/Remove, drops the context menu
			// and grows the list view, which makes the control read-only by default.
			EditableCollection = false;
		}

		private void InitializeResources()
		{
			columnHeader.Text = ProviderRes.ParametersControl_columnHeader_Text;
			btRemove.Text = ProviderRes.ParametersControl_btRemove_Text;
			btAdd.Text = ProviderRes.ParametersControl_btAdd_Text;
			lbParameterName.Text = ProviderRes.ParametersControl_lbParameterName_Text;
			btValue.Text = ProviderRes.ParametersControl_btValue_Text;
			cbNull.Text = ProviderRes.ParametersControl_cbNull_Text;
			lbDataType.Text = ProviderRes.ParametersControl_lbDataType_Text;
			lbDirection.Text = ProviderRes.ParametersControl_lbDirection_Text;
			lbValue.Text = ProviderRes.ParametersControl_lbValue_Text;
			lbSize.Text = ProviderRes.ParametersControl_lbSize_Text;

			miAdd.Text = ProviderRes.ParametersControl_miAdd_Text;
			miEdit.Text = ProviderRes.ParametersControl_miEdit_Text;
			miRemove.Text = ProviderRes.ParametersControl_miRemove_Text;
			miSeparator.Text = ProviderRes.ParametersControl_miSeparator_Text;
			miMoveUp.Text = ProviderRes.ParametersControl_miMoveUp_Text;
			miMoveDown.Text = ProviderRes.ParametersControl_miMoveDown_Text;
		}

		public bool Modified
		{
			get { return modified; 	}
		}

        /// <summary>
        /// True when focus has moved to a control named "btCancel" on the parent form. edSize_Leave
        /// uses it to skip validation, so a click on Cancel is not blocked by an error message.
        /// </summary>
        public bool CancelEdit
        {
            get { return ParentForm.ActiveControl != null && ParentForm.ActiveControl.Name == "btCancel"; }
        }

		/// <summary>
		/// Gets or sets the <see cref="Connection"/>.
		/// </summary>
		/// <value>The <see cref="Connection"/>.</value>
		public IDbConnection Connection
		{
			get {	return connection; }
			set { connection = value; }
		}

		/// <summary>
		/// True between BeforeLabelEdit and AfterLabelEdit, while a parameter name is being typed
		/// in the list view.
		/// </summary>
		public bool EditingLabel
		{
			get { return fEditingLabel; }
		}

		public bool AfterExecute
		{
			get { return fAfterExecute; }
			set { fAfterExecute = value; }
		}

		public ArrayList Parameters
		{
			get { return parameters; }
			set { parameters = value; }
		}

		/// <summary>
		/// Returns null when no list is assigned. Otherwise ArrayList throws on an out-of-range
		/// index, and an element that does not implement IDbDataParameter fails the cast.
		/// </summary>
		public IDbDataParameter this[int index]
		{
			get
			{
				if (parameters != null)
					return (IDbDataParameter)parameters[index];
				else
					return null;
			}
		}

		private string fHelpKeyword = "";
		public string HelpKeyword
		{
			get
			{
				return fHelpKeyword;
			}

			set
			{
				fHelpKeyword = value;
			}

		}

		public IDbDataParameter SelectedParameter
		{
			get
			{
				// MultiSelect is off, so the first selected index is the only one.
				if (lvParamName.SelectedIndices.Count > 0)
					return this[lvParamName.SelectedIndices[0]];
				else
					return null;
			}
		}

		public int SelectedParamIndex
		{
			get
			{
				if (lvParamName.SelectedIndices.Count > 0)
					return lvParamName.SelectedIndices[0];
				else
					return -1;
			}
			// Clears the selection, then selects and focuses the item; -1 leaves nothing selected.
			// Selecting raises SelectedIndexChanged, which reloads the editors.
			set
			{
				lvParamName.SelectedItems.Clear ();
				if (value != -1)
				{
					lvParamName.Items[value].Selected = true;
					lvParamName.Items[value].Focused = true;
				}
			}
		}

		/// <summary>
		/// Toggles label editing, the Add/Remove buttons, the context menu and the list height. It
		/// acts only on a real change, so the height adjustments cannot pile up. With the designer
		/// positions, the offset is 25 + (195 - (26 + 158)) = 36 pixels.
		/// </summary>
		public bool EditableCollection
		{
			get { return fEditableCollection; }
			set
			{
				if (fEditableCollection != value)
				{
					fEditableCollection = value;
					lvParamName.LabelEdit = value;
					btAdd.Visible = value;
					btRemove.Visible = value;
					if (fEditControlsOffset == 0)
						fEditControlsOffset = btRemove.Height + (btRemove.Top - lvParamName.Bottom);
					if (value)
					{
						lvParamName.ContextMenu = contextMenu;
						this.lvParamName.Height -= fEditControlsOffset;
					}
					else
					{
						lvParamName.ContextMenu = null;
						this.lvParamName.Height += fEditControlsOffset;
					}
				}
			}
		}

		/// <summary>
		/// Turning this on forces read-only mode. If supportsDefaultValues is set, Remove is shown
		/// again and the list is shortened by the offset to make room for it. Setting false does
		/// not restore editability.
		/// </summary>
		public bool StoredProcedure
		{
			get
			{
				return fStoredProcedure;
			}
			set
			{
				fStoredProcedure = value;
				if (fStoredProcedure)
				{
					this.EditableCollection = false;
					if (supportsDefaultValues)
					{
						btRemove.Enabled = true;
						btRemove.Visible = true;
						lvParamName.Height -= fEditControlsOffset;
					}
				}
			}
		}

		/// <summary>
		/// Values may be edited when nothing is selected, or when the selected parameter is Input
		/// or InputOutput. For Output and ReturnValue parameters the value controls stay disabled.
		/// </summary>
		private bool EnabledEditing
		{
			get
			{
				return SelectedParameter == null ||
					(SelectedParameter.Direction == ParameterDirection.Input || SelectedParameter.Direction == ParameterDirection.InputOutput);
			}
		}

		public virtual bool CheckParametersValid()
		{
			return true;
		}

		/// <summary>
		/// Rebuilds the list view from parameters and restores a selection. Example: after execute,
		/// with directions [Input, Output, ReturnValue] and no previous selection, index 1 is
		/// chosen because it is the first output-like parameter.
		/// </summary>
		public virtual void FillControls()
		{
			// Read before Clear, which drops the list view selection.
			int fIndex = SelectedParamIndex;
			lvParamName.Items.Clear();
			bool scrCountNonZero = parameters.Count > 0;
			EnableControls(scrCountNonZero);
			// Same rule as in lvParamName_SelectedIndexChanged. It replaces the plain value that
			// EnableControls just set.
			btRemove.Enabled = (scrCountNonZero && (EditableCollection || (StoredProcedure && supportsDefaultValues)));
			if (scrCountNonZero)
			{
				int fIndexToSelect = -1;
				for (int i=0; i<parameters.Count; i++)
				{
					lvParamName.Items.Add(this[i].ParameterName);
					// Only the first parameter whose direction matches the mode is remembered.
					if (fIndexToSelect<0)
						if (AfterExecute)
						{
							if (this[i].Direction == ParameterDirection.Output ||
								this[i].Direction == ParameterDirection.InputOutput ||
								this[i].Direction == ParameterDirection.ReturnValue)
								fIndexToSelect = i;
						}
						else
						{
							if (this[i].Direction == ParameterDirection.Input ||
								this[i].Direction == ParameterDirection.InputOutput)
								fIndexToSelect = i;
						}
				}
				// A still-valid previous selection wins over the direction preference. Failing
				// both, the first item is selected.
				if ((fIndex >= 0) && (fIndex < parameters.Count))
					fIndexToSelect = fIndex;
				else
					if (fIndexToSelect < 0)
						fIndexToSelect = 0;
				SelectedParamIndex = fIndexToSelect;
			}
			else
			{
				// With an empty list, the editors are blanked under loadingParam, so no handler
				// reaches SelectedParameter, which is null here.
				loadingParam = true;
				try
				{
					cbDataType.SelectedIndex = -1;
					cbDirection.SelectedIndex = -1;
					edValue.Text = "";
					edSize.Text = "";
					cbNull.Checked = false;
				}
				finally
				{
					loadingParam = false;
				}
			}
		}

		protected virtual System.Array GetDbTypeValues()
		{
			return Enum.GetValues(typeof(DbType));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Virtual bridge between the combo's enum items and the parameter's type property, so
		/// derived classes can use their own provider type enum.
		/// </summary>
		protected virtual System.Enum GetDbType(int paramIndex)
		{
			return this[paramIndex].DbType;
		}

		protected virtual void SetDbType(int paramIndex, System.Enum dbType)
		{
			this[paramIndex].DbType = (DbType)dbType;
		}

		/// <summary>
		/// Value, null flag and direction controls are disabled when the type is DbType.Object or
		/// the chosen direction is ReturnValue. The size controls are always disabled here. The
		/// direction is read from the combo, so it must already be selected.
		/// </summary>
		protected virtual void ParameterDbTypeChanged (System.Enum dbType)
		{
			bool isReturnValue = false;
			if (cbDirection.SelectedIndex > -1)
				isReturnValue = ((ParameterDirection)cbDirection.Items[cbDirection.SelectedIndex]) == ParameterDirection.ReturnValue;
			edValue.Enabled = (DbType)dbType != DbType.Object && !isReturnValue;
			btValue.Enabled = edValue.Enabled;
			lbValue.Enabled = edValue.Enabled;
			cbNull.Enabled = edValue.Enabled;
			lbDirection.Enabled = edValue.Enabled;
			cbDirection.Enabled = edValue.Enabled;

			lbSize.Enabled = false;
			edSize.Enabled = false;
		}

		/// <summary>
		/// The type, direction, size, Remove and move controls follow enable directly. The value
		/// controls additionally require EnabledEditing.
		/// </summary>
		protected virtual void EnableControls(bool enable)
		{
			DoEnableControls(enable && EnabledEditing);
			cbDataType.Enabled = enable;
			lbDataType.Enabled = enable;
			cbDirection.Enabled = enable;
			lbDirection.Enabled = enable;
			edSize.Enabled = enable;
			lbSize.Enabled = enable;
			btRemove.Enabled = enable;
			btMoveUp.Enabled = enable;
			btMoveDown.Enabled = enable;
		}

		/// <summary>
		/// Copies every property of parameters[index] into the editors under loadingParam.
		/// ParameterDbTypeChanged runs last because it reads the direction that was just selected.
		/// </summary>
		protected virtual void SelectedParameterChanged(int index)
		{
			loadingParam = true;
			try
			{
				cbDataType.SelectedIndex = cbDataType.Items.IndexOf(GetDbType(index));
				cbDirection.SelectedIndex = cbDirection.Items.IndexOf(this[index].Direction);
				DisplayValue(this[index]);
				// A size of 0 is shown blank, and ValidateInput turns a blank back into 0, so the
				// value round-trips.
				if (this[index].Size == 0)
					edSize.Text = "";
				else
					edSize.Text = this[index].Size.ToString();
				if (cbNull.Enabled)
					cbNull.Checked = MiscUtils.IsNull(this[index].Value);
				else
					cbNull.Checked = false;
				ParameterDbTypeChanged (GetDbType(index));
			}
			finally
			{
				loadingParam = false;
			}
		}

		protected virtual Form CreateParamValueEditor()
		{
			return new ParamValueEditor();
		}

		/// <summary>
		/// Null values show as empty text. Arrays show each element followed by "; ", with null
		/// elements as "(null)": {1, null, 3} becomes "1; (null); 3; ". Any other value uses
		/// ToString.
		/// </summary>
		protected virtual void DisplayValue (IDbDataParameter parameter)
		{
			object value = parameter.Value;
			if (MiscUtils.IsNull(value))
			{
				edValue.Text = string.Empty;
				return;
			}

			if (value.GetType().IsArray)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder(256);

				Array arValue = (Array)value;
				for (int i = 0; i < arValue.Length; i++)
				{
					object element = arValue.GetValue(i);
					if (MiscUtils.IsNull(element))
						sb.Append("(null)");
					else
						sb.Append(element.ToString());
					sb.Append("; ");
				}
				edValue.Text = sb.ToString();
			}
			else
			{
				edValue.Text = value.ToString();
			}
		}

		/// <summary>
		/// Parses the editor text as Int32, treating blank as 0. On failure it shows an error, sets
		/// a parent Form's DialogResult to None so the dialog stays open, and refocuses the editor;
		/// the result stays 0. The text is then normalised: "007" becomes "7" and "0" becomes
		/// blank. The mask allows ten digits, so "9999999999" passes it but overflows Int32 and
		/// takes the error path.
		/// </summary>
		protected int ValidateInput(Control editor)
		{
			int result = 0;
			try
			{
				if (editor.Text != string.Empty)
					result = Convert.ToInt32(editor.Text);
			}
			catch
			{
				ServiceManager.Messages.ShowError(this,
					string.Format(SR.InvalidLargeValue, editor.Text));
				if (this.Parent is Form)
					((Form)Parent).DialogResult = DialogResult.None;
				editor.Select();
			}
			editor.Text = result != 0 ? result.ToString() : "";
			return result;
		}

		/// <summary>
		/// Example at Width 481: the list gets 481/3 - 8 = 152 and its column 148. The move buttons
		/// go to 168, and the group box starts at 168 + 23 + 8 = 199 with width 481 - 199 - 8 =
		/// 274.
		/// </summary>
		protected override void AdjustControls()
		{
			lvParamName.Width = Width/3 - lvParamName.Left;
			columnHeader.Width = lvParamName.Width - 4;
			btMoveUp.Left = lvParamName.Right + 8;
			btMoveDown.Left = btMoveUp.Left;
			groupBox.Left = btMoveUp.Right + 8;
			groupBox.Width = Width - groupBox.Left - 8;
			edSize.Left = lbSize.Left;
			edSize.Width = cbDirection.Width;
			edSize.Top = lbSize.Bottom + lbSize.Height/4;
		}

		/// <summary>
		/// Finds the smallest n from 1 whose "Param" + n is not used by any parameter, compared
		/// case-insensitively. The scan restarts after each hit: with "Param1" and "PARAM2" present
		/// it returns "Param3".
		/// </summary>
		private string GetNewName()
		{
			bool nameDuplicated;
			int i;
			int n = 1;
			do
			{
				nameDuplicated = false;
				for (i = 0; i < parameters.Count; i++)
					if (string.Compare(this[i].ParameterName, ParamPropertyName + n.ToString(), true) == 0)
					{
						nameDuplicated = true;
						n++;
						break;
					}
			}
			while (nameDuplicated);
			return ParamPropertyName + n.ToString();
		}

		/// <summary>
		/// Enables only the value-related controls: the null flag, value text, its label and the
		/// editor button.
		/// </summary>
		private void DoEnableControls(bool enable)
		{
            var enabled = enable && EnabledEditing;
			cbNull.Enabled = enabled;
			edValue.Enabled = enabled;
			lbValue.Enabled = enabled;
			btValue.Enabled = enabled;
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponents()
		{
			this.btMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.btMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.lvParamName = new System.Windows.Forms.ListView();
			this.columnHeader = new System.Windows.Forms.ColumnHeader();
			this.btRemove = new System.Windows.Forms.Button();
			this.btAdd = new System.Windows.Forms.Button();
			this.lbParameterName = new System.Windows.Forms.Label();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.btValue = new System.Windows.Forms.Button();
			this.edSize = new DevExpress.XtraEditors.TextEdit();
			this.edValue = new System.Windows.Forms.TextBox();
			this.cbNull = new System.Windows.Forms.CheckBox();
			this.cbDirection = new System.Windows.Forms.ComboBox();
			this.cbDataType = new System.Windows.Forms.ComboBox();
			this.lbDataType = new System.Windows.Forms.Label();
			this.lbDirection = new System.Windows.Forms.Label();
			this.lbValue = new System.Windows.Forms.Label();
			this.lbSize = new System.Windows.Forms.Label();

			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miEdit = new System.Windows.Forms.MenuItem();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.miSeparator = new System.Windows.Forms.MenuItem();
			this.miMoveUp = new System.Windows.Forms.MenuItem();
			this.miMoveDown = new System.Windows.Forms.MenuItem();
			this.toolTipParameters = new System.Windows.Forms.ToolTip();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// btMoveDown
			// 
			this.btMoveDown.Enabled = false;
			// Both move buttons start disabled; lvParamName_SelectedIndexChanged enables them
			// according to position.
			this.btMoveDown.Location = new System.Drawing.Point(169, 54);
			this.btMoveDown.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
			this.btMoveDown.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btMoveDown.Name = "btMoveDown";
			this.btMoveDown.Size = new System.Drawing.Size(23, 23);
			this.btMoveDown.TabIndex = 17;
			this.btMoveDown.TabStop = false;
			this.btMoveDown.Click += new EventHandler(this.btMoveDown_Click);
			// 
			// btMoveUp
			// 
			this.btMoveUp.Enabled = false;
			this.btMoveUp.Location = new System.Drawing.Point(169, 26);
			this.btMoveUp.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
			this.btMoveUp.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btMoveUp.Name = "btMoveUp";
			this.btMoveUp.Size = new System.Drawing.Size(23, 23);
			this.btMoveUp.TabIndex = 16;
			this.btMoveUp.TabStop = false;
			this.btMoveUp.Click += new EventHandler(this.btMoveUp_Click);
			// 
			// lvParamName
			// 
			this.lvParamName.Anchor =  AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left;
			this.lvParamName.Columns.AddRange(new System.Windows.Forms.ColumnHeader [] {
																						   this.columnHeader});
			// Starts true, so the constructor's EditableCollection = false really turns label
			// editing off.
			this.lvParamName.LabelEdit = true;
			this.lvParamName.FullRowSelect = true;
			this.lvParamName.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvParamName.HideSelection = false;
			this.lvParamName.Location = new System.Drawing.Point(8, 26);
			this.lvParamName.MultiSelect = false;
			this.lvParamName.Name = "lvParamName";
			this.lvParamName.Size = new System.Drawing.Size(152, 158);
			this.lvParamName.TabIndex = 1;
			this.lvParamName.View = System.Windows.Forms.View.Details;
			this.lvParamName.KeyDown += new KeyEventHandler(this.lvParamName_KeyDown);
			this.lvParamName.MouseMove += new MouseEventHandler(this.lvParamName_MouseMove);
			this.lvParamName.MouseDown += new MouseEventHandler(this.lvParamName_MouseDown);
			this.lvParamName.MouseUp += new MouseEventHandler(this.lvParamName_MouseUp);
			this.lvParamName.KeyUp += new KeyEventHandler(this.lvParamName_KeyUp);
			this.lvParamName.AfterLabelEdit += new LabelEditEventHandler(this.lvParamName_AfterLabelEdit);
			this.lvParamName.BeforeLabelEdit += new LabelEditEventHandler(this.lvParamName_BeforeLabelEdit);
			this.lvParamName.SelectedIndexChanged += new EventHandler(this.lvParamName_SelectedIndexChanged);
			// 
			// columnHeader
			// 
			this.columnHeader.Width = 148;
			// 
			// btRemove
			// 
			this.btRemove.Anchor =  AnchorStyles.Bottom|AnchorStyles.Left;
			this.btRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btRemove.Location = new System.Drawing.Point(88, 195);
			this.btRemove.Name = "btRemove";
			this.btRemove.Size = new System.Drawing.Size(73, 25);
			this.btRemove.TabIndex = 4;
			this.btRemove.Click += new EventHandler(this.btRemove_Click);
			// 
			// btAdd
			// 
			this.btAdd.Anchor =  AnchorStyles.Bottom|AnchorStyles.Left;
			this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btAdd.Location = new System.Drawing.Point(8, 195);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(73, 25);
			this.btAdd.TabIndex = 3;
			this.btAdd.Click += new EventHandler(this.btAdd_Click);
			// 
			// lbParameterName
			// 
			this.lbParameterName.AutoSize = true;
			this.lbParameterName.Location = new System.Drawing.Point(8, 8);
			this.lbParameterName.Name = "lbParameterName";
			this.lbParameterName.Size = new System.Drawing.Size(0, 17);
			this.lbParameterName.TabIndex = 0;
			// 
			// groupBox
			// 
			this.groupBox.Anchor =  AnchorStyles.Top|AnchorStyles.Bottom;
			this.groupBox.Controls.Add(this.btValue);
			this.groupBox.Controls.Add(this.edSize);
			this.groupBox.Controls.Add(this.cbNull);
			this.groupBox.Controls.Add(this.edValue);
			this.groupBox.Controls.Add(this.cbDirection);
			this.groupBox.Controls.Add(cbDataType);
			this.groupBox.Controls.Add(lbDataType);
			this.groupBox.Controls.Add(this.lbDirection);
			this.groupBox.Controls.Add(this.lbValue);
			this.groupBox.Controls.Add(this.lbSize);
			this.groupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox.Location = new System.Drawing.Point(201, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(272, 220);
			this.groupBox.TabIndex = 2;
			this.groupBox.TabStop = false;
			// 
			// btValue
			// 
			this.btValue.Anchor =  AnchorStyles.Top|AnchorStyles.Right;
			this.btValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btValue.Location = new System.Drawing.Point(240, 85);
			this.btValue.Name = "btValue";
			this.btValue.Size = new System.Drawing.Size(22, 21);
			this.btValue.TabIndex = 4;
			this.btValue.Click += new EventHandler(this.miValue_Click);
			// 
			// edSize
			// 
			this.edSize.Anchor = AnchorStyles.None;
			this.edSize.Enabled = false;
			this.edSize.Location = new System.Drawing.Point(152, 130);
			this.edSize.Name = "edSize";
			// The regex mask accepts zero to ten digits, so only non-negative whole numbers can be
			// typed into the size box.
			this.edSize.Properties.Mask.EditMask = "\\d{0,10}";
			this.edSize.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.edSize.Properties.Mask.ShowPlaceHolders = false;
			this.edSize.Size = new System.Drawing.Size(110, 21);
			this.edSize.TabIndex = 9;
			this.edSize.Text = "";
			this.edSize.TextChanged += new EventHandler(this.edSize_TextChanged);
			this.edSize.Leave += new EventHandler(this.edSize_Leave);
			// 
			// edValue
			// 
			this.edValue.Anchor =  AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
			this.edValue.Location = new System.Drawing.Point(8, 85);
			this.edValue.Name = "edValue";
			this.edValue.Size = new System.Drawing.Size(231, 21);
			this.edValue.TabIndex = 3;
			this.edValue.Text = "";
			this.edValue.Leave += new EventHandler(this.edValue_Leave);
			this.edValue.TextChanged += new EventHandler(this.edValue_TextChanged);
			// 
			// cbNull
			// 
			this.cbNull.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbNull.Location = new System.Drawing.Point(8, 111);
			this.cbNull.Name = "cbNull";
			this.cbNull.Size = new System.Drawing.Size(140, 24);
			this.cbNull.TabIndex = 7;
			this.cbNull.Click += new EventHandler(this.cbNull_Click);
			// 
			// cbDirection
			// 
			this.cbDirection.Anchor =  AnchorStyles.Top|AnchorStyles.Right;
			this.cbDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDirection.DropDownWidth = 72;
			this.cbDirection.Location = new System.Drawing.Point(152, 37);
			this.cbDirection.Name = "cbDirection";
			this.cbDirection.Size = new System.Drawing.Size(110, 21);
			this.cbDirection.TabIndex = 2;
			this.cbDirection.SelectedIndexChanged += new EventHandler(this.cbDirection_SelectedIndexChanged);
			// 
			// cbDataType
			// 
			this.cbDataType.Anchor =  AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
			this.cbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDataType.DropDownWidth = 182;
			this.cbDataType.Location = new System.Drawing.Point(8, 37);
			this.cbDataType.Name = "cbDataType";
			this.cbDataType.Size = new System.Drawing.Size(136, 21);
			this.cbDataType.TabIndex = 1;
			this.cbDataType.SelectedIndexChanged += new EventHandler(this.cbDataType_SelectedIndexChanged);
			// Sorting means combo positions do not match enum positions; the code always locates
			// items with IndexOf.
			this.cbDataType.Sorted = true;
			// 
			// lbDataType
			// 
			this.lbDataType.AutoSize = true;
			this.lbDataType.Location = new System.Drawing.Point(8, 18);
			this.lbDataType.Name = "lbDataType";
			this.lbDataType.Size = new System.Drawing.Size(0, 17);
			this.lbDataType.TabIndex = 0;
			// 
			// lbDirection
			// 
			this.lbDirection.Anchor =  AnchorStyles.Top|AnchorStyles.Right;
			this.lbDirection.AutoSize = true;
			this.lbDirection.Location = new System.Drawing.Point(152, 18);
			this.lbDirection.Name = "lbDirection";
			this.lbDirection.Size = new System.Drawing.Size(0, 17);
			this.lbDirection.TabIndex = 2;
			// 
			// lbValue
			// 
			this.lbValue.AutoSize = true;
			this.lbValue.Location = new System.Drawing.Point(8, 66);
			this.lbValue.Name = "lbValue";
			this.lbValue.Size = new System.Drawing.Size(0, 17);
			this.lbValue.TabIndex = 4;
			// 
			// lbSize
			// 
			this.lbSize.Anchor =  AnchorStyles.Top | AnchorStyles.Right;
			this.lbSize.AutoSize = true;
			this.lbSize.Location = new System.Drawing.Point(152, 114);
			this.lbSize.Name = "lbSize";
			this.lbSize.Size = new System.Drawing.Size(0, 17);
			this.lbSize.TabIndex = 8;
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.miAdd,
																						   this.miEdit,
																						   this.miRemove,
																						   this.miSeparator,
																						   this.miMoveUp,
																						   this.miMoveDown});
			// The Popup handler syncs the menu items with the button states each time the menu
			// opens.
			this.contextMenu.Popup += new EventHandler(this.contextMenu_Popup);
			// 
			// miAdd
			// 
			this.miAdd.Index = 0;
			this.miAdd.Text = "men_add";
			// Each menu item reuses the handler of the matching button, so both paths behave the
			// same.
			this.miAdd.Click += new EventHandler(this.btAdd_Click);
			// 
			// miEdit
			// 
			this.miEdit.Index = 1;
			this.miEdit.Text = "";
			this.miEdit.Click += new EventHandler(this.miEdit_Click);
			// 
			// miRemove
			// 
			this.miRemove.Index = 2;
			this.miRemove.Text = "";
			this.miRemove.Click += new EventHandler(this.btRemove_Click);
			// 
			// miSeparator
			// 
			this.miSeparator.Index = 3;
			this.miSeparator.Text = "-";
			// 
			// miMoveUp
			// 
			this.miMoveUp.Index = 4;
			this.miMoveUp.Text = "men_up";
			this.miMoveUp.Click += new EventHandler(this.btMoveUp_Click);
			// 
			// miMoveDown
			// 
			this.miMoveDown.Index = 5;
			this.miMoveDown.Text = "men_down";
			this.miMoveDown.Click += new EventHandler(this.btMoveDown_Click);
			// 
			// ParametersControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.btMoveDown,
																		   this.btMoveUp,
																		   this.lbParameterName,
																		   this.lvParamName,
																		   this.btRemove,
																		   this.btAdd,
																		   this.groupBox});
			this.Name = "ParametersControl";
			this.Size = new System.Drawing.Size(481, 228);
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// btAdd_Click sets the name on the returned object right away, so adding relies on an
		/// override that returns a real parameter. The indexer later casts it to IDbDataParameter,
		/// so it must implement that interface.
		/// </summary>
		protected virtual IDataParameter CreateParameter()
		{
			return null;
		}

		private void lvParamName_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing a ListView selection raises this event once for the deselection and once
			// for the new item. Returning on the empty state while items exist skips that
			// transient step.
			if ((SelectedParamIndex == -1) && (lvParamName.Items.Count > 0))
				return;
			if (SelectedParamIndex != -1)
				SelectedParameterChanged(SelectedParamIndex);
			// Example with three items and index 2 selected: Move Up is enabled and Move Down is
			// disabled, since index 2 equals Count - 1.
			btMoveUp.Enabled = EditableCollection && (SelectedParamIndex > 0);
			btMoveDown.Enabled = EditableCollection && (SelectedParamIndex >= 0)
				&& (SelectedParamIndex < (lvParamName.Items.Count - 1));
			btRemove.Enabled = (EditableCollection || (StoredProcedure && supportsDefaultValues))
				&& (SelectedParamIndex >= 0);

		}

		/// <summary>
		/// Writes the new type first, then reassigns the text value so the parameter takes it under
		/// the new type. If that assignment throws, the value and the text are cleared. The enabled
		/// state and the null flag are then recomputed.
		/// </summary>
		private void cbDataType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (loadingParam)
				return;

			IDataParameter parameter = SelectedParameter;
			Enum newDbType = (Enum) cbDataType.Items[cbDataType.SelectedIndex];
			SetDbType(SelectedParamIndex, newDbType);
			try
			{
				// A blank text always means null; non-blank text is written only while the value
				// box is enabled.
				if (edValue.Text == "") parameter.Value = null;
				else if (edValue.Enabled) parameter.Value = edValue.Text;
			}
			catch
			{
				parameter.Value = null;
				edValue.Text = "";
			}

			ParameterDbTypeChanged(newDbType);
			cbNull.Checked = cbNull.Enabled && MiscUtils.IsNull(parameter.Value);
			modified = true;
		}

		/// <summary>
		/// Stores the new direction, then reruns ParameterDbTypeChanged with the current type so
		/// that ReturnValue disables the value controls.
		/// </summary>
		private void cbDirection_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (loadingParam)
				return;

			Enum newDbType = (Enum) cbDataType.Items[cbDataType.SelectedIndex];
			SelectedParameter.Direction = (ParameterDirection)cbDirection.Items[cbDirection.SelectedIndex];

			ParameterDbTypeChanged(newDbType);
			modified = true;
		}

		private void edValue_TextChanged(object sender, EventArgs e)
		{
			if (loadingParam)
				return;
			// Typing unchecks Null and resets Size in both the editor and the parameter. The text
			// itself reaches the parameter only in edValue_Leave.
			if (cbNull.Checked && edValue.Text != "") cbNull.Checked = false;
			edSize.Text = "";
			SelectedParameter.Size = 0;
			modified = true;
		}

		/// <summary>
		/// Commits the value text when focus leaves: blank becomes null, anything else is stored as
		/// a string.
		/// </summary>
		private void edValue_Leave(object sender, EventArgs e)
		{
			if (edValue.Text == "")
				SelectedParameter.Value = null;
			else
				SelectedParameter.Value = edValue.Text;
		}

		private void edSize_TextChanged(object sender, EventArgs e)
		{
			if (loadingParam)
				return;
			modified = true;
		}

		private void edSize_Leave(object sender, EventArgs e)
		{
            // ValidateInput returns 0 on invalid input, so a bad entry leaves Size at 0.
            if (!CancelEdit)
				SelectedParameter.Size = ValidateInput(sender as Control);
		}

		/// <summary>
		/// Checking the box clears the value and reloads the editors, which blanks the text.
		/// Unchecking changes nothing; a value returns only when text is typed and committed.
		/// </summary>
		private void cbNull_Click(object sender, EventArgs e)
		{
			if (cbNull.Checked)
			{
				SelectedParameter.Value = null;
				SelectedParameterChanged(SelectedParamIndex);
				modified = true;
			}
		}

		private void btAdd_Click(object sender, EventArgs e)
		{
			// The new parameter is appended at the end, so Move Up is possible only when another
			// parameter exists before it.
			IDataParameter newParameter = CreateParameter();
			newParameter.ParameterName = GetNewName();
			parameters.Add(newParameter);
			ListViewItem newItem = lvParamName.Items.Add(newParameter.ParameterName);
			EnableControls(true);
			btMoveUp.Enabled = (parameters.Count > 1);
			newItem.Selected = true;
			newItem.Focused = true;
			// Loads the editors for the new item. The following line then copies the combo's shown
			// type into the parameter so the two agree.
			SelectedParameterChanged(newItem.Index);
			SetDbType(SelectedParamIndex, (Enum) cbDataType.Items[cbDataType.SelectedIndex]);
			modified = true;
			// Starts renaming at once so the generated name can be replaced. AfterLabelEdit
			// rejects blank or duplicate names.
			newItem.BeginEdit();
		}

		/// <summary>
		/// Selects the item before the removed one, or the one that moves into slot 0: removing
		/// index 2 of 4 selects 1, and removing index 0 selects the new index 0. When the last
		/// parameter goes, FillControls clears the list view and disables the editors.
		/// </summary>
		private void btRemove_Click(object sender, EventArgs e)
		{
			int itemIndex = SelectedParamIndex;
			parameters.RemoveAt(itemIndex);
			if (parameters.Count > 0)
			{
				lvParamName.Items.RemoveAt(itemIndex);
				if (itemIndex > 0)
					SelectedParamIndex = itemIndex - 1;
				else
					SelectedParamIndex = itemIndex;
				modified = true;
			}
			else
			{
				FillControls();
				modified = true;
			}
		}

		private void miValue_Click(object sender, EventArgs e)
		{
			// The factory result is cast to ParamValueEditor, so overrides must return that type
			// or a subclass. On OK the text is refreshed from SelectedParameter.Value, so the
			// dialog must have applied its value to that object.
			ParamValueEditor editor = (ParamValueEditor)CreateParamValueEditor();
			editor.LoadValue(SelectedParameter);
			if (editor.ShowDialog(this) == DialogResult.OK)
			{
				DisplayValue (SelectedParameter);
				modified = true;
			}
		}

		/// <summary>
		/// Runs only with an index of at least 1, the same condition that enables the button.
		/// Example at index 2: the copy is inserted at 1, which pushes the original to 3, and
		/// RemoveAt(3) drops it.
		/// </summary>
		private void btMoveUp_Click(object sender, EventArgs e)
		{
			IDataParameter oldSelectedItem = SelectedParameter;
			int oldSelectedIndex = SelectedParamIndex;
			parameters.Remove(oldSelectedItem);
			parameters.Insert(oldSelectedIndex - 1, oldSelectedItem);
			lvParamName.Items.Insert(oldSelectedIndex - 1, oldSelectedItem.ParameterName);
			lvParamName.Items.RemoveAt(oldSelectedIndex + 1);
			SelectedParamIndex = oldSelectedIndex - 1;
			modified = true;
		}

		/// <summary>
		/// Example with [A, B, C] and B at 1: inserting at 3 gives [A, B, C, B], and RemoveAt(1)
		/// leaves [A, C, B].
		/// </summary>
		private void btMoveDown_Click(object sender, EventArgs e)
		{
			IDataParameter oldSelectedItem = SelectedParameter;
			int oldSelectedIndex = SelectedParamIndex;
			parameters.Remove(oldSelectedItem);
			parameters.Insert(oldSelectedIndex + 1, oldSelectedItem);
			lvParamName.Items.Insert(oldSelectedIndex + 2, oldSelectedItem.ParameterName);
			lvParamName.Items.RemoveAt(oldSelectedIndex);
			SelectedParamIndex = oldSelectedIndex + 1;
			modified = true;
		}

		private void lvParamName_MouseUp(object sender, MouseEventArgs e)
		{
				// A click below the last item selects the last one instead of leaving the editors
				// with no selection.
				if ((lvParamName.Items.Count > 0) && (lvParamName.GetItemAt(e.X, e.Y) == null) )
					SelectedParamIndex = lvParamName.Items.Count - 1;
		}

		private void lvParamName_BeforeLabelEdit(object sender, LabelEditEventArgs e)
		{
			fEditingLabel = true;
		}

		private void lvParamName_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			fEditingLabel = false;
			// Empty text is refused, and so is a null label, which the ListView reports when the
			// text was left unchanged.
			if (string.IsNullOrEmpty(e.Label))
			{
				e.CancelEdit = true;
				return;
			}
			bool nameExists = false;
			// Names are compared case-insensitively against every other parameter; e.Item is the
			// row being renamed and is skipped.
			for (int i = 0; i < parameters.Count; i++)
				if (i != e.Item && string.Compare(this[i].ParameterName, e.Label, true) == 0)
					nameExists = true;
			if (nameExists)
			{
				ServiceManager.Messages.ShowWarning(this, SR.ParameterExists, e.Label);
				e.CancelEdit = true;
				return;
			}
			this[e.Item].ParameterName = e.Label;
			modified = true;
		}

		private void lvParamName_KeyUp(object sender, KeyEventArgs e)
		{
			// F2 renames, Delete removes and Insert adds, each only while the matching button is
			// enabled. PerformClick routes through the same handlers as the buttons.
			if ((e.KeyCode == Keys.F2) && (SelectedParamIndex >= 0)
				&& (lvParamName.LabelEdit) )
			{
				lvParamName.Items[SelectedParamIndex].BeginEdit();
				e.Handled = true;
			}
			else
				if ((e.KeyCode == Keys.Delete) && btRemove.Enabled)
			{
				btRemove.PerformClick();
				e.Handled = true;
			}
			else
				if ((e.KeyCode == Keys.Insert) && btAdd.Enabled)
			{
				btAdd.PerformClick();
				e.Handled = true;
			}
		}

		private void lvParamName_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+Up and Ctrl+Down reuse the move buttons, so the same position checks apply.
			if ((e.KeyCode == Keys.Up) && (e.Modifiers == Keys.Control)
				&& btMoveUp.Enabled )
			{
				btMoveUp.PerformClick();
				e.Handled = true;
			}
			else
				if ((e.KeyCode == Keys.Down) && (e.Modifiers == Keys.Control)
					&& btMoveDown.Enabled)
			{
				btMoveDown.PerformClick();
				e.Handled = true;
			}
		}

		private void contextMenu_Popup(object sender, EventArgs e)
		{
			// Add is always left enabled. Edit and Remove need a selection, and the move items
			// copy the button states.
			miEdit.Enabled = SelectedParamIndex >= 0;
			miRemove.Enabled = miEdit.Enabled;
			miMoveDown.Enabled = btMoveDown.Enabled;
			miMoveUp.Enabled = btMoveUp.Enabled;
		}

		private void miEdit_Click(object sender, EventArgs e)
		{
			lvParamName.Items[SelectedParamIndex].BeginEdit();
		}

		private void lvParamName_MouseDown(object sender, MouseEventArgs e)
		{
			// Gives the list focus on click so its keyboard shortcuts take effect.
			lvParamName.Select();
		}

        private void lvParamName_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem item = lvParamName.GetItemAt(e.X, e.Y);
            // null means the tooltip is left as is; an empty string hides it.
            string newHint = null;
            if (item == null)
                newHint = ""; // to hide a tooltip
            else if (item.Text != toolTipParameters.GetToolTip(lvParamName))
            {
                Graphics grp = Graphics.FromHwnd(lvParamName.Handle);
                // The full name is shown only when the measured text is wider than the list's
                // client area, that is, when it would appear cut off.
                if (grp.MeasureString(item.Text, lvParamName.Font).Width > lvParamName.ClientSize.Width)
                    newHint = item.Text;
                else
                    newHint = "";
            }
            if (newHint != null)
                toolTipParameters.SetToolTip(lvParamName, newHint);
        }

    }
}
