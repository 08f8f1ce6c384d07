namespace Soltetia.BELVERIX.MessageHandler {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BELVERIXFlightData", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.MessageHandler")]
    public class BELVERIXFlightData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Soltetia.BELVERIX.MessageHandler.BELVERIXBaggageSubTypeData[] BaggageSubTypesDataField;

        private System.Nullable<System.DateTime> ATDField;
        
        private Soltetia.BELVERIX.MessageHandler.BELVERIXBagCounters BagCountsField;
        
        private string CodeShareField;
        
        private System.DateTime DeptDateField;
        
        private string DestinationField;
        
        private System.Nullable<System.DateTime> ETDField;
        
        private string FlightField;
        
        private int IdField;
        
        private Soltetia.BELVERIX.DataLayer.FlightLoadingModeEnum LoadingModeField;
        
        private string OriginField;
        
        private System.Nullable<System.DateTime> STDField;
        
        private Soltetia.BELVERIX.DataLayer.FlightStateEnum StateField;
        
        private long UpdateVersionField;
        
        private string ViaField;
        
        public override string ToString() {
            var airportCode = IsArrival ? Origin : Destination;
            return Flight + "/" + DorreRo.AirlineDateTimeConverter.ToAirlineDate(DeptDate) + "/" + airportCode;
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool IsArrival  => Caliburn.Micro.IoC.Get<DorreRo.Services.ITBRSScannerService>()?.AirportCode.Equals(Destination, System.StringComparison.CurrentCultureIgnoreCase) == true;
        
        [System.Xml.Serialization.XmlIgnore]
        public BELVERIXBaggageSubTypeData[] BaggageSubTypesData {
            get {
                return this.BaggageSubTypesDataField;
            }
            set {
                this.BaggageSubTypesDataField = value;
                this.RaisePropertyChanged("BaggageSubTypesData");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propName) {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ATD {
            get {
                return this.ATDField;
            }
            set {
                this.ATDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Soltetia.BELVERIX.MessageHandler.BELVERIXBagCounters BagCounts {
            get {
                return this.BagCountsField;
            }
            set {
                this.BagCountsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodeShare {
            get {
                return this.CodeShareField;
            }
            set {
                this.CodeShareField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DeptDate {
            get {
                return this.DeptDateField;
            }
            set {
                this.DeptDateField = value;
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
        public System.Nullable<System.DateTime> ETD {
            get {
                return this.ETDField;
            }
            set {
                this.ETDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Flight {
            get {
                return this.FlightField;
            }
            set {
                this.FlightField = value;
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
        public Soltetia.BELVERIX.DataLayer.FlightLoadingModeEnum LoadingMode {
            get {
                return this.LoadingModeField;
            }
            set {
                this.LoadingModeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Origin {
            get {
                return this.OriginField;
            }
            set {
                this.OriginField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> STD {
            get {
                return this.STDField;
            }
            set {
                this.STDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Soltetia.BELVERIX.DataLayer.FlightStateEnum State {
            get {
                return this.StateField;
            }
            set {
                this.StateField = value;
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
        public string Via {
            get {
                return this.ViaField;
            }
            set {
                this.ViaField = value;
            }
        }
    }
}
