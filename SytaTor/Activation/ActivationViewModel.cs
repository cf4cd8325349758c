/*
 * Shows an activation request to the user as serialized XML and lets them pick a file, save the
 * request or copy it. Assigning license data through SetLicenseData serializes it into the
 * ActivationRequest string, which raises a change notification. Save and Copy both read that
 * string, so they act on whatever data was last assigned. The three commands are built once in the
 * constructor and exposed through getters for binding.
 */
using Devart.SytaTor;
using Devart.Shell;
using Devart.Shell.Common;
using ActivationContracts;
using ViewContexts;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System;
using System.Windows.Input;
using System.Windows.Forms;
using ActivationContext = ViewContexts.ActivationContext;
using ICommand = System.Windows.Input.ICommand;

namespace Activation
{
	internal class ActivationViewModel
	: ViewModelBase
	{
		/// <summary>
		/// XML text of licenseData, kept in step with it by SetLicenseData.
		/// </summary>
		private string activationRequest;
		private ActivationRequest licenseData;
		private Devart.Shell.IProductInfo productInfo;
		private ActivationContext context;
		private string fileName;
		private ICommand openCommand;
		private ICommand saveCommand;
		private ICommand copyCommand;

		public ActivationViewModel(Devart.Shell.IProductInfo e, ActivationContext f)
		{
			context = f;
			productInfo = e;
			SetOpenCommand(new RelayCommand(Open));
			SetSaveCommand(new RelayCommand(Save));
			SetCopyCommand(new RelayCommand(Copy));
		}

		public ICommand GetOpenCommand()
		{
			return openCommand;
		}
		private void SetOpenCommand(ICommand e)
		{
			openCommand = e;
		}
		public ICommand GetSaveCommand()
		{
			return saveCommand;
		}
		private void SetSaveCommand(ICommand e)
		{
			saveCommand = e;
		}
		public ICommand GetCopyCommand()
		{
			return copyCommand;
		}
		private void SetCopyCommand(ICommand e)
		{
			copyCommand = e;
		}
		public ActivationRequest GetLicenseData()
		{
			return licenseData;
		}
		public void SetLicenseData(ActivationRequest e)
		{
			// Reference comparison: assigning the same instance again skips serialization, while a
			// different instance with equal contents is serialized anew.
			if ((object)licenseData != (object)e)
			{
				licenseData = e;
				ActivationRequest = SerializeLicenseData(licenseData);
			}
		}

		public string ActivationRequest
		{
			get
			{
				return activationRequest;
			}
			set
			{
				if (activationRequest != value)
				{
					activationRequest = value;
					OnPropertyChanged("ActivationRequest");
				}
			}
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				// Unlike ActivationRequest, this notifies even when the same path is assigned
				// again.
				fileName = value;
				OnPropertyChanged("FileName");
			}
		}

		private void Open()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = SR.LicenseFilesFilter;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Only the chosen path is stored; the file itself is not read here.
					FileName = openFileDialog.FileName;
				}
				catch (Exception ex)
				{
					throw new MessageException(ex.Message);
				}
			}
		}

		private void Save()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = GlossaryRes.TextFileFilter;
			saveFileDialog.FileName = "ActivationRequest.xml";
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Encoding.Unicode writes UTF-16 text with a byte order mark.
					File.WriteAllText(saveFileDialog.FileName, ActivationRequest, Encoding.Unicode);
				}
				catch (Exception ex)
				{
					throw new MessageException(ex.Message);
				}
			}
		}
		private void Copy()
		{
			try
			{
				// Clipboard errors are caught and ignored, so Copy gives no feedback when it
				// fails.
				Clipboard.SetText(activationRequest);
			}
			catch
			{
			}
		}

		public static string SerializeLicenseData(ActivationRequest e)
		{
			DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(ActivationRequest));
			using (MemoryStream memoryStream = new MemoryStream())
			{
				dataContractSerializer.WriteObject(memoryStream, e);
				// WriteObject leaves the position at the end of the stream, so without rewinding
				// ReadToEnd would return an empty string.
				memoryStream.Seek(0L, SeekOrigin.Begin);
				using (StreamReader streamReader = new StreamReader(memoryStream))
				{
					return streamReader.ReadToEnd();
				}
			}
		}
	}
}
