using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor
{
	/// <summary>
	/// A grid of a command's parameters (name, type, value; the parameter itself in column 3)
	/// over a provider's types: each type registered with its editor and the value a parameter
	/// takes when given that type. ApplyChanges writes the rows to the parameters.
	/// </summary>
	public abstract class CommandParametersControl : ScalableControl, IParametersControl
	{
		sealed class TypeEditor
		{
			public RepositoryEditorType EditorType;
			public string RepositoryName;
			public object DefaultValue;
		}

		protected readonly IIocContainer iocContainer;
		protected readonly DataTable tableParameters = new DataTable("Parameters");
		readonly Dictionary<string, RepositoryItem> repositoryItems = new Dictionary<string, RepositoryItem>();
		readonly Dictionary<Enum, TypeEditor> dbTypes = new Dictionary<Enum, TypeEditor>();
		readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false };
		IList parameters = new ArrayList();

		protected CommandParametersControl(IIocContainer container)
		{
			iocContainer = container;
			tableParameters.Columns.Add("Name", typeof(string));
			tableParameters.Columns.Add("Type", typeof(string));
			tableParameters.Columns.Add("Value", typeof(object));
			tableParameters.Columns.Add("Parameter", typeof(object));
			DataGridViewComboBoxColumn type = new DataGridViewComboBoxColumn { DataPropertyName = "Type", HeaderText = "Type" };
			foreach (object value in GetDbTypeValues())
				type.Items.Add(value.ToString());
			grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Name", ReadOnly = true });
			grid.Columns.Add(type);
			grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Value", HeaderText = "Value", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
			grid.DataSource = tableParameters;
			grid.CellValueChanged += OnCellValueChanged;
			Controls.Add(grid);
		}

		protected abstract IDataParameter CreateParameter();

		protected abstract Array GetDbTypeValues();

		protected abstract void SetDbType(IDataParameter parameter, Enum dbType);

		protected abstract Enum GetDbType(IDataParameter parameter);

		protected void RegisterRepositoryItem(string name, RepositoryItem item, bool replace)
		{
			if (replace || !repositoryItems.ContainsKey(name))
				repositoryItems[name] = item;
		}

		protected void RegisterDbType(Enum dbType, RepositoryEditorType editorType, object defaultValue, bool replace)
		{
			if (replace || !dbTypes.ContainsKey(dbType))
				dbTypes[dbType] = new TypeEditor { EditorType = editorType, DefaultValue = defaultValue };
		}

		/// <summary>
		/// A type edited with a repository item registered under that name.
		/// </summary>
		protected void RegisterDbType(Enum dbType, string repositoryName, object defaultValue, bool replace)
		{
			if (!repositoryItems.ContainsKey(repositoryName))
				throw new ArgumentException(repositoryName, "repositoryName");
			if (replace || !dbTypes.ContainsKey(dbType))
				dbTypes[dbType] = new TypeEditor { RepositoryName = repositoryName, DefaultValue = defaultValue };
		}

		/// <summary>
		/// The repository item a type is edited with, when it names one.
		/// </summary>
		public RepositoryItem GetRepositoryItem(Enum dbType)
		{
			TypeEditor editor;
			return dbTypes.TryGetValue(dbType, out editor) && editor.RepositoryName != null ? repositoryItems[editor.RepositoryName] : null;
		}

		public IList Parameters
		{
			get { return parameters; }
			set
			{
				parameters = value ?? new ArrayList();
				tableParameters.Rows.Clear();
				foreach (IDataParameter parameter in parameters)
					tableParameters.Rows.Add(parameter.ParameterName, GetDbType(parameter).ToString(), parameter.Value ?? DefaultValue(GetDbType(parameter)), parameter);
			}
		}

		/// <summary>
		/// A new parameter of that name, of the first type there is.
		/// </summary>
		public IDataParameter AddParameter(string name)
		{
			IDataParameter parameter = CreateParameter();
			parameter.ParameterName = name;
			parameters.Add(parameter);
			Enum type = GetDbType(parameter);
			tableParameters.Rows.Add(name, type.ToString(), DefaultValue(type), parameter);
			return parameter;
		}

		object DefaultValue(Enum dbType)
		{
			TypeEditor editor;
			return dbTypes.TryGetValue(dbType, out editor) ? editor.DefaultValue : DBNull.Value;
		}

		Enum ParseType(object name)
		{
			return (Enum)Enum.Parse(GetDbTypeValues().GetValue(0).GetType(), (string)name);
		}

		/// <summary>
		/// A parameter given another type takes that type's default value.
		/// </summary>
		void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0 && e.ColumnIndex == 1)
				tableParameters.Rows[e.RowIndex][2] = DefaultValue(ParseType(tableParameters.Rows[e.RowIndex][1]));
		}

		/// <summary>
		/// Writes each row's type and value to its parameter; a value typed as text becomes the
		/// kind of value its type's default is (InvalidCastException when it does not fit).
		/// </summary>
		public void ApplyChanges(bool endEdit)
		{
			if (endEdit)
				grid.EndEdit();
			foreach (DataRow row in tableParameters.Rows)
			{
				IDataParameter parameter = (IDataParameter)row[3];
				Enum type = ParseType(row[1]);
				SetDbType(parameter, type);
				object value = row[2];
				object sample = DefaultValue(type);
				if (value is string && sample != null && !(sample is string) && !(sample is DBNull))
				{
					try
					{
						value = ((string)value).Length == 0 ? DBNull.Value : Convert.ChangeType(value, sample.GetType(), CultureInfo.CurrentCulture);
					}
					catch (FormatException ex)
					{
						throw new InvalidCastException(ex.Message, ex);
					}
				}
				parameter.Value = value;
			}
		}

		public virtual bool CheckParametersValid()
		{
			try
			{
				ApplyChanges(true);
				return true;
			}
			catch (InvalidCastException ex)
			{
				ServiceManager.Messages.ShowError(this, ex.Message);
				return false;
			}
		}
	}
}
