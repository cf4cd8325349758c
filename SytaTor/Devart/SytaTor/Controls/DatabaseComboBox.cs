using System.Collections;
using Devart.Shell.Controls;
using Devart.SytaTor.UI.Interfaces;
using DevExpress.XtraEditors.Controls;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// A combo box of the databases of a server: the list is read through ObjectsGetter when it
	/// first drops down, and again after Clear.
	/// </summary>
	public class DatabaseComboBox : ComboBoxWithActiveItem
	{
		public DatabaseNamesGetter ObjectsGetter { get; set; }

		public IDatabaseComboBoxPresenter Presenter { get; set; }

		/// <summary>
		/// Shows the database name without reading the list.
		/// </summary>
		public void SetValue(string database)
		{
			EditValue = database ?? string.Empty;
		}

		/// <summary>
		/// Drops the list and the text; the list is read again on the next drop-down.
		/// </summary>
		public void Clear()
		{
			Properties.Items.Clear();
			EditValue = string.Empty;
			Initialized = false;
		}

		protected override void OnClickButton(EditorButton button)
		{
			if (button.Kind == ButtonPredefines.Combo && !Initialized && ObjectsGetter != null)
				FillItems();
			base.OnClickButton(button);
		}

		private void FillItems()
		{
			object value = EditValue;
			IList items = Presenter != null ? Presenter.GetItems(ObjectsGetter) : new ArrayList(ObjectsGetter(true));
			Properties.Items.Clear();
			foreach (object item in items)
				Properties.Items.Add(item);
			EditValue = value;
			Initialized = true;
		}
	}
}
