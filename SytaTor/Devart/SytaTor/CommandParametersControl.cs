using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using DevExpress.XtraEditors.Repository;
using Devart.Shell;
using Devart.Shell.Common.Utils;

namespace Devart.SytaTor
{
	/// <summary>
	/// The ParametersControl of a provider's own types: each type registered with its editor and
	/// the value a parameter without one takes when given that type. ApplyChanges writes the value
	/// being typed, reads text values as their type's kind and lists the parameters in
	/// tableParameters (the parameter itself in column 3).
	/// </summary>
	public abstract class CommandParametersControl : ParametersControl, IParametersControl
	{
		protected readonly IIocContainer iocContainer;
		protected readonly DataTable tableParameters = new DataTable("Parameters");
		readonly Dictionary<string, RepositoryItem> repositoryItems = new Dictionary<string, RepositoryItem>();
		readonly Dictionary<Enum, object> defaultValues = new Dictionary<Enum, object>();

		protected CommandParametersControl(IIocContainer container)
		{
			iocContainer = container;
			tableParameters.Columns.Add("Name", typeof(string));
			tableParameters.Columns.Add("Type", typeof(string));
			tableParameters.Columns.Add("Value", typeof(object));
			tableParameters.Columns.Add("Parameter", typeof(object));
		}

		protected abstract void SetDbType(IDataParameter parameter, Enum dbType);

		protected abstract Enum GetDbType(IDataParameter parameter);

		protected override void SetDbType(int paramIndex, Enum dbType)
		{
			SetDbType(this[paramIndex], dbType);
		}

		protected override Enum GetDbType(int paramIndex)
		{
			return GetDbType(this[paramIndex]);
		}

		/// <summary>
		/// Enables the value's editors as for a type that has a value (the provider's type as the
		/// parameter's DbType); a parameter without a value takes the type's default.
		/// </summary>
		protected override void ParameterDbTypeChanged(Enum dbType)
		{
			IDbDataParameter parameter = SelectedParameter;
			base.ParameterDbTypeChanged(parameter != null ? parameter.DbType : DbType.String);
			if (!loadingParam && parameter != null && edValue.Enabled && MiscUtils.IsNull(parameter.Value))
			{
				parameter.Value = DefaultValue(dbType);
				DisplayValue(parameter);
			}
		}

		protected void RegisterRepositoryItem(string name, RepositoryItem item, bool replace)
		{
			if (replace || !repositoryItems.ContainsKey(name))
				repositoryItems[name] = item;
		}

		protected void RegisterDbType(Enum dbType, RepositoryEditorType editorType, object defaultValue, bool replace)
		{
			if (replace || !defaultValues.ContainsKey(dbType))
				defaultValues[dbType] = defaultValue;
		}

		/// <summary>
		/// A type edited with a repository item registered under that name.
		/// </summary>
		protected void RegisterDbType(Enum dbType, string repositoryName, object defaultValue, bool replace)
		{
			if (!repositoryItems.ContainsKey(repositoryName))
				throw new ArgumentException(repositoryName, "repositoryName");
			if (replace || !defaultValues.ContainsKey(dbType))
				defaultValues[dbType] = defaultValue;
		}

		IList IParametersControl.Parameters
		{
			get { return Parameters; }
			set { Parameters = new ArrayList(value); }
		}

		object DefaultValue(Enum dbType)
		{
			object value;
			return defaultValues.TryGetValue(dbType, out value) ? value : DBNull.Value;
		}

		/// <summary>
		/// With endEdit, the text still in the value box goes to the selected parameter (as
		/// leaving the box does). A value typed as text becomes the kind of value its type's
		/// default is, where it reads as one; else it stays text, for the provider's check.
		/// </summary>
		public void ApplyChanges(bool endEdit)
		{
			if (endEdit && edValue.Focused && SelectedParameter != null)
				SelectedParameter.Value = edValue.Text.Length == 0 ? null : edValue.Text;
			tableParameters.Rows.Clear();
			foreach (IDataParameter parameter in Parameters)
			{
				Enum type = GetDbType(parameter);
				object sample = DefaultValue(type);
				string text = parameter.Value as string;
				if (text != null && sample != null && !(sample is string) && !(sample is DBNull))
				{
					try
					{
						parameter.Value = text.Length == 0 ? DBNull.Value : Convert.ChangeType(text, sample.GetType(), CultureInfo.CurrentCulture);
					}
					catch (Exception ex) when (ex is FormatException || ex is OverflowException)
					{
					}
				}
				tableParameters.Rows.Add(parameter.ParameterName, type.ToString(), parameter.Value, parameter);
			}
		}

		public override bool CheckParametersValid()
		{
			ApplyChanges(true);
			return true;
		}
	}
}
