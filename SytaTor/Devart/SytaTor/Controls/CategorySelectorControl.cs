using System;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// Chooses the category of a connection among its provider's categories, or none.
	/// </summary>
	public class CategorySelectorControl : UserControl
	{
		private readonly Label label = new Label();
		private readonly ComboBox comboBox = new ComboBox();

		public CategorySelectorControl(Guid provider)
		{
			label.Text = GlossaryRes.Category;
			label.AutoSize = true;
			label.Location = new System.Drawing.Point(0, 3);
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.Location = new System.Drawing.Point(0, 20);
			comboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBox.Items.Add(GlossaryRes.None);
			IIocContainer container = ServiceManager.GetContainer(provider);
			if (container.IsRegistered<ICategoryProvider>())
				foreach (ICategory category in container.Resolve<ICategoryProvider>().Categories)
					comboBox.Items.Add(category);
			comboBox.SelectedIndex = 0;
			Controls.Add(label);
			Controls.Add(comboBox);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			comboBox.Width = ClientSize.Width;
		}

		/// <summary>
		/// The chosen category's id; Guid.Empty for none.
		/// </summary>
		public Guid CategoryId
		{
			get
			{
				ICategory category = comboBox.SelectedItem as ICategory;
				return category == null ? Guid.Empty : category.Id;
			}
			set
			{
				comboBox.SelectedIndex = 0;
				for (int i = 1; i < comboBox.Items.Count; i++)
					if (((ICategory)comboBox.Items[i]).Id == value)
						comboBox.SelectedIndex = i;
			}
		}

		/// <summary>
		/// The options page where the categories are edited.
		/// </summary>
		public string EditOprionsPath { get; set; }
	}
}
