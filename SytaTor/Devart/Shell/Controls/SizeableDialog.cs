using System.Drawing;
using System.Windows.Forms;
using Devart.Shell.Common.Utils;
using Microsoft.Win32;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A dialog the user may resize in the directions its LayoutInfo allows; it never gets smaller
	/// than it was laid out. HelpKeyword names its help topic. With useRegistrySaving it keeps its
	/// size (and what a subclass adds) in the registry across runs.
	/// </summary>
	public class SizeableDialog : Form
	{
		protected bool useRegistrySaving;

		public SizeableDialog()
		{
			FormBorderStyle = FormBorderStyle.Sizable;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public LayoutInfo LayoutInfo { get; set; }

		protected virtual string HelpKeyword { get; set; }

		/// <summary>
		/// Adjusts sizes of internal controls before showing.
		/// </summary>
		protected virtual void AdjustControls()
		{
		}

		protected virtual void LoadRegistryAdditionalInfo(RegistryKey key)
		{
		}

		protected virtual void SaveRegistryAdditionalInfo(RegistryKey key)
		{
		}

		string RegistryPath
		{
			get { return ServiceManager.Shell.GetRegistryRoot(RegistryHive.CurrentUser) + @"Dialogs\" + GetType().Name; }
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			AdjustControls();
			Size size = Size;
			if (MinimumSize.Width < size.Width || MinimumSize.Height < size.Height)
				MinimumSize = new Size(System.Math.Max(MinimumSize.Width, size.Width), System.Math.Max(MinimumSize.Height, size.Height));
			bool wider = (LayoutInfo & (LayoutInfo.Left | LayoutInfo.Right)) != 0;
			bool taller = (LayoutInfo & LayoutInfo.Down) != 0;
			MaximumSize = new Size(wider ? Screen.FromControl(this).WorkingArea.Width : size.Width, taller ? 0 : size.Height);
			if (useRegistrySaving)
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
					if (key != null)
					{
						if (key.GetValue("Width") is int && key.GetValue("Height") is int)
							Size = new Size((int)key.GetValue("Width"), (int)key.GetValue("Height"));
						LoadRegistryAdditionalInfo(key);
					}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (useRegistrySaving)
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
				{
					key.SetValue("Width", Width);
					key.SetValue("Height", Height);
					SaveRegistryAdditionalInfo(key);
				}
			base.OnFormClosed(e);
		}
	}
}
