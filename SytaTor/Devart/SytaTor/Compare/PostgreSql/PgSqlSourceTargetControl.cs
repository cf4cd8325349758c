/*
 * Configures the PostgreSQL source/target selector: the copy buttons are hidden, an empty database
 * name on a connected destination is replaced with "postgres", and a connection change on one side
 * can reset the other side's catalog. DestinationPropertyChanged reacts only to DefaultCatalog
 * changes on either destination control. OnConnectionPropertyChanged acts only when both sides are
 * database destinations and the changed node is the other side's connection.
 */
using System;
using System.Runtime.CompilerServices;
using Devart.Data;
using Devart.SytaTor.Controls;
using Devart.SytaTor.UI.Interfaces;
using Devart.Shell;
using Devart.SytaTor;

namespace Devart.SytaTor.Compare.PostgreSql
{
	public class PgSqlSourceTargetControl: SourceTargetControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlSourceTargetControl(StorageTypes types, Guid providerId, bool allowEditConnections)
			: base(types, providerId, allowEditConnections, false)
		{
			btCopySourceToTarget.Visible = false;
			btCopyTargetToSource.Visible = false;
			// Both destinations share one handler, and the sender tells which side changed.
			SourceDestination.PropertyChanged += DestinationPropertyChanged;
			TargetDestination.PropertyChanged += DestinationPropertyChanged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DestinationPropertyChanged(object s, PropertyChangedEventArgs<DestinationProperty> e)
		{
			if (e.PropertyId != DestinationProperty.DefaultCatalog)
			{
				return;
			}
			var dbDestination = (DatabaseDestinationControl)s;
			if (dbDestination.DestinationPresenter.Connection == null)
			{
				return;
			}
			if (((IDatabaseDestinationPresenter)dbDestination.DestinationPresenter).DatabaseName == String.Empty)
            {
				// Detaching the handler around SetProperty keeps the DefaultCatalog change it
				// raises from re-entering this method.
				dbDestination.PropertyChanged -= DestinationPropertyChanged;
				dbDestination.SetProperty(DestinationProperty.DefaultCatalog, "postgres");
				dbDestination.PropertyChanged += DestinationPropertyChanged;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnConnectionPropertyChanged(object sender, NodeEventArgs e)
        {
			// The chooser opposite the sender is inspected, and e.Node is compared with its
			// connection.
			var onnectionChooser = sourceControl == sender ? targetControl : sourceControl;
			var destination = onnectionChooser.CurrentDestination;
			var tmpDestination = ((DestinationChooseControl)sender).CurrentDestination;
			if (destination.Type != StorageTypes.Database || tmpDestination.Type != StorageTypes.Database)
            {
				return;
			}
			var destinationProperties = (IBindablePropertyProvider<DestinationProperty>)destination;
			var tmpDestinationProperties = (IBindablePropertyProvider<DestinationProperty>)tmpDestination;
			if ((object)e.Node == (IDataConnection)destinationProperties.GetProperty(DestinationProperty.Connection))
            {
				string sourceDatabaseName = null;
				string targetDatabaseName = null;
				if (destinationProperties.IsPropertySupported(DestinationProperty.DefaultCatalog))
                {
					sourceDatabaseName = (string)destinationProperties.GetProperty(DestinationProperty.DefaultCatalog);
				}
				if (tmpDestinationProperties.IsPropertySupported(DestinationProperty.DefaultCatalog))
                {
					targetDatabaseName = (string)tmpDestinationProperties.GetProperty(DestinationProperty.DefaultCatalog);
				}
				// Nothing changes unless both sides report a non-empty catalog.
				if (!String.IsNullOrEmpty(sourceDatabaseName) && !String.IsNullOrEmpty(targetDatabaseName))
                {
					// When both catalogs match, for example both "sales", the opposite side's
					// catalog is reset to the database of the connection in e.Node.
					if (sourceDatabaseName == targetDatabaseName)
                    {
						var connectionNew = (IDataConnection)e.Node;
						destinationProperties.SetProperty(DestinationProperty.DefaultCatalog, connectionNew.ConnectionSupport.Database);
					}
				}
			}
		}
    }
}
