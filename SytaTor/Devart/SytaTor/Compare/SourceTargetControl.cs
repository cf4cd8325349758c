using System;
using System.Windows.Forms;
using Devart.Data;
using Devart.Shell;
using Devart.SytaTor.Controls;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The source and the target of a comparison, each a connection and a database, with the
	/// buttons that copy one side to the other. MappingChanged tells that the user changed a side.
	///
	/// </summary>
	public class SourceTargetControl : UserControl
	{
		protected readonly DestinationChooseControl sourceControl, targetControl;
		protected readonly Button btCopySourceToTarget = new Button { Text = "\u2193", Width = 32 }, btCopyTargetToSource = new Button { Text = "\u2191", Width = 32 };

		public SourceTargetControl(StorageTypes types, Guid providerId, bool allowEditConnections, bool allowCopy)
		{
			sourceControl = new DestinationChooseControl(CompareSR.ComparisonSource, providerId) { Dock = DockStyle.Top, Enabled = allowEditConnections };
			targetControl = new DestinationChooseControl(CompareSR.ComparisonTarget, providerId) { Dock = DockStyle.Top, Enabled = allowEditConnections };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
			buttons.Controls.AddRange(new Control[] { btCopySourceToTarget, btCopyTargetToSource });
			btCopySourceToTarget.Visible = btCopyTargetToSource.Visible = allowCopy;
			btCopySourceToTarget.Click += delegate { Copy(SourceDestination, TargetDestination); };
			btCopyTargetToSource.Click += delegate { Copy(TargetDestination, SourceDestination); };
			Controls.Add(targetControl);
			Controls.Add(buttons);
			Controls.Add(sourceControl);
			SourceDestination.PropertyChanged += OnDestinationChanged;
			TargetDestination.PropertyChanged += OnDestinationChanged;
		}

		public DatabaseDestinationControl SourceDestination
		{
			get { return sourceControl.Destination; }
		}

		public DatabaseDestinationControl TargetDestination
		{
			get { return targetControl.Destination; }
		}

		public bool MappingChanged { get; set; }

		/// <summary>
		/// Raised when a side changes.
		/// </summary>
		public event EventHandler Changed;

		static void Copy(IDestination from, IDestination to)
		{
			to.SetProperty(DestinationProperty.Connection, from.GetProperty(DestinationProperty.Connection));
			to.SetProperty(DestinationProperty.DefaultCatalog, from.GetProperty(DestinationProperty.DefaultCatalog));
		}

		void OnDestinationChanged(object sender, PropertyChangedEventArgs<DestinationProperty> e)
		{
			MappingChanged = true;
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// A connection (e.Node) a side uses was modified.
		/// </summary>
		protected virtual void OnConnectionPropertyChanged(object sender, NodeEventArgs e)
		{
		}
	}
}
