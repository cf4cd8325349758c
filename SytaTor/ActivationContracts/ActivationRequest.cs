using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ActivationContracts
{
    [Serializable]
    [DataContract(Name = "ActivationRequest", Namespace = "http://schemas.datacontract.org/2004/07/Devart.DataLayer.Models")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    internal class ActivationRequest : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private string activationKeyField;

        [OptionalField]
        private string editionField;

        [OptionalField]
        private string hardwareIdField;

        [OptionalField]
        private string productField;

        [OptionalField]
        private bool useMacHIDField;

        [OptionalField]
        private System.Version versionField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        internal string ActivationKey
        {
            get { return activationKeyField; }
            set
            {
                if ((object.ReferenceEquals(activationKeyField, value) != true))
                {
                    activationKeyField = value;
                    RaisePropertyChanged("ActivationKey");
                }
            }
        }

        [DataMember]
        internal string Edition
        {
            get { return editionField; }
            set
            {
                if ((object.ReferenceEquals(editionField, value) != true))
                {
                    editionField = value;
                    RaisePropertyChanged("Edition");
                }
            }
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
        internal string Product
        {
            get { return productField; }
            set
            {
                if ((object.ReferenceEquals(productField, value) != true))
                {
                    productField = value;
                    RaisePropertyChanged("Product");
                }
            }
        }

        [DataMember]
        internal bool UseMacHID
        {
            get { return useMacHIDField; }
            set
            {
                if ((useMacHIDField.Equals(value) != true))
                {
                    useMacHIDField = value;
                    RaisePropertyChanged("UseMacHID");
                }
            }
        }

        [DataMember]
        internal System.Version Version
        {
            get { return versionField; }
            set
            {
                if ((object.ReferenceEquals(versionField, value) != true))
                {
                    versionField = value;
                    RaisePropertyChanged("Version");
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
