namespace Soltetia.BELVERIX.MessageHandler {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BELVERIXBagData", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.MessageHandler")]
    public class BELVERIXBagData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string flightField;
        
        private string BaggageClassField;
        
        private System.Nullable<Soltetia.BELVERIX.DataLayer.BaggageSourceEnum> BaggageSourceField;
        
        private string DestinationField;
        
        private string ExceptionDataField;
        
        private int FlightIdField;
        
        private System.Nullable<bool> FromSafeCityField;
        
        private int IdField;
        
        private string InboundField;
        
        private bool IsDeletedField;
        
        private string LastOnwardField;
        
        private string LoadDataField;
        
        private System.Nullable<int> LoadSeqNrField;
        
        private System.Nullable<int> LocationIdField;
        
        private int PaxIdField;
        
        private string PaxNameField;
        
        private bool PendingDeleteField;
        
        private System.Nullable<System.DateTime> ScanTimeField;
        
        private string ScannedByField;
        
        private string ScannerIdField;
        
        private System.Nullable<bool> SecurityCheckedField;
        
        private Soltetia.BELVERIX.DataLayer.BagStateEnum StateField;
        
        private string TagNrField;
        
        private long UpdateVersionField;
        
        public override string ToString() => $"{TagNr}/{State}/{LoadData}";

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propName = null) {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true, Order = 99)]
        public string Flight {
            set {
                flightField = value;
                RaisePropertyChanged(nameof(Flight));
            }
            get => flightField;
        }
        [System.Xml.Serialization.XmlIgnore]
        public string Location {
            get {
                foreach (var c in Caliburn.Micro.IoC.Get<DorreRo.Services.ITBRSScannerService>().Locations) {
                    if (c.Id == LocationId) {
                        return c.ToString();
                    }   
                }
                return "";
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public ulong? QueudMessageId { get; set; } = null;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BaggageClass {
            get {
                return this.BaggageClassField;
            }
            set {
                this.BaggageClassField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<Soltetia.BELVERIX.DataLayer.BaggageSourceEnum> BaggageSource {
            get {
                return this.BaggageSourceField;
            }
            set {
                this.BaggageSourceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Destination {
            get {
                return this.DestinationField;
            }
            set {
                this.DestinationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExceptionData {
            get {
                return this.ExceptionDataField;
            }
            set {
                this.ExceptionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FlightId {
            get {
                return this.FlightIdField;
            }
            set {
                this.FlightIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> FromSafeCity {
            get {
                return this.FromSafeCityField;
            }
            set {
                this.FromSafeCityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Inbound {
            get {
                return this.InboundField;
            }
            set {
                this.InboundField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeleted {
            get {
                return this.IsDeletedField;
            }
            set {
                this.IsDeletedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastOnward {
            get {
                return this.LastOnwardField;
            }
            set {
                this.LastOnwardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LoadData {
            get {
                return this.LoadDataField;
            }
            set {
                this.LoadDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> LoadSeqNr {
            get {
                return this.LoadSeqNrField;
            }
            set {
                this.LoadSeqNrField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> LocationId {
            get {
                return this.LocationIdField;
            }
            set {
                this.LocationIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PaxId {
            get {
                return this.PaxIdField;
            }
            set {
                this.PaxIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PaxName {
            get {
                return this.PaxNameField;
            }
            set {
                this.PaxNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PendingDelete {
            get {
                return this.PendingDeleteField;
            }
            set {
                this.PendingDeleteField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ScanTime {
            get {
                return this.ScanTimeField;
            }
            set {
                this.ScanTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ScannedBy {
            get {
                return this.ScannedByField;
            }
            set {
                this.ScannedByField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ScannerId {
            get {
                return this.ScannerIdField;
            }
            set {
                this.ScannerIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> SecurityChecked {
            get {
                return this.SecurityCheckedField;
            }
            set {
                this.SecurityCheckedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Soltetia.BELVERIX.DataLayer.BagStateEnum State {
            get {
                return this.StateField;
            }
            set {
                this.StateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TagNr {
            get {
                return this.TagNrField;
            }
            set {
                this.TagNrField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UpdateVersion {
            get {
                return this.UpdateVersionField;
            }
            set {
                this.UpdateVersionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SeqNr { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<float> WeightKg { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubType { get; set; }
    }
}
