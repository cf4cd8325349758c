using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace quvDEyZKmJcUbSRZNbU
{
    [Serializable]
    [DataContract(Name = "LicenseDeactivationRequest", Namespace = "http://schemas.datacontract.org/2004/07/Devart.DataLayer.Models")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    internal class LicenseDeactivationRequest : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private string hardwareIdField;

        [OptionalField]
        private string licenseNumberField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        internal string HardwareId
        {
            get { return hardwareIdField; }
            set
            {
                if ((object.ReferenceEquals(hardwareIdField, value) != true))
                {
                    hardwareIdField = value;
                    RaisePropertyChanged("HardwareId");
                }
            }
        }

        [DataMember]
        internal string LicenseNumber
        {
            get { return licenseNumberField; }
            set
            {
                if ((object.ReferenceEquals(licenseNumberField, value) != true))
                {
                    licenseNumberField = value;
                    RaisePropertyChanged("LicenseNumber");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
