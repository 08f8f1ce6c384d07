namespace Soltetia.BELVERIX.MessageHandler {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BELVERIXLocationData", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.MessageHandler")]
    public class BELVERIXLocationData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string BaggageSubTypeField;
        
        private Soltetia.BELVERIX.DataLayer.BaggageTypeEnum BaggageTypeField;
        
        private string ClassesField;
        
        private string CommentField;

        private string CompartmentNrField;
        
        private string DestinationField;
        
        private int IdField;
        
        private bool IsDeletedField;
        
        private Soltetia.BELVERIX.DataLayer.LocationTypeEnum LocationTypeField;
        
        private System.Nullable<short> MaxCountField;
        
        private System.Nullable<short> MaxWeightField;
        
        private Soltetia.BELVERIX.DataLayer.LocationStateEnum StateField;
        
        private string ULDNrField;
        
        private long UpdateVersionField;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChangedEvent(string prop = null) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
            }
        }

        private static string BaggageTypeEnumToString(Soltetia.BELVERIX.DataLayer.BaggageTypeEnum t) {
            switch (t) {
                case Soltetia.BELVERIX.DataLayer.BaggageTypeEnum.Transfer: return "T";
                case Soltetia.BELVERIX.DataLayer.BaggageTypeEnum.Terminating: return "X";
                case Soltetia.BELVERIX.DataLayer.BaggageTypeEnum.ShortCon: return "S";
                case Soltetia.BELVERIX.DataLayer.BaggageTypeEnum.Mixed: return "M";
                default: return "";
            }
        }

        public override string ToString() {
            var res = LocationType != Soltetia.BELVERIX.DataLayer.LocationTypeEnum.Bulk || !string.IsNullOrEmpty(ULDNr) 
                ? $"{LocationType}/{ULDNr}/{CompartmentNr}/{BaggageTypeEnumToString(BaggageType)}/{Classes??""}/{Destination??""}" 
                : $"{LocationType}/{CompartmentNr}/{BaggageTypeEnumToString(BaggageType)}/{Classes??""}/{Destination??""}";
            if (!string.IsNullOrEmpty(Comment)) {
                res += " " + Comment;
            }
            return res;

        }

        /// <summary>
        /// The one-line text the location lists and titles show.
        /// </summary>
        public string Summary => ToString();

        public BELVERIXLocationData ShallowCopy() => (BELVERIXLocationData)MemberwiseClone();

        public void CopyTo(BELVERIXLocationData other) {
            other.BaggageSubType = BaggageSubType;
            other.BaggageType = BaggageType;
            other.Classes = Classes;
            other.Comment = Comment;
            other.CompartmentNr = CompartmentNr;
            other.Destination = Destination;
            other.Id = Id;
            other.IsDeleted = IsDeleted;
            other.LocationType = LocationType;
            other.MaxCount = MaxCount;
            other.MaxWeight = MaxWeight;
            other.State = State;
            other.ULDNr = ULDNr;
            other.UpdateVersion = UpdateVersion;
            other.TrackingPoint = TrackingPoint;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BaggageSubType {
            get {
                return this.BaggageSubTypeField;
            }
            set {
                this.BaggageSubTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Soltetia.BELVERIX.DataLayer.BaggageTypeEnum BaggageType {
            get {
                return this.BaggageTypeField;
            }
            set {
                this.BaggageTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Classes {
            get {
                return this.ClassesField;
            }
            set {
                this.ClassesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment {
            get {
                return this.CommentField;
            }
            set {
                this.CommentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompartmentNr {
            get {
                return this.CompartmentNrField;
            }
            set {
                this.CompartmentNrField = value;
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
        public int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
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
        public Soltetia.BELVERIX.DataLayer.LocationTypeEnum LocationType {
            get {
                return this.LocationTypeField;
            }
            set {
                this.LocationTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> MaxCount {
            get {
                return this.MaxCountField;
            }
            set {
                this.MaxCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> MaxWeight {
            get {
                return this.MaxWeightField;
            }
            set {
                this.MaxWeightField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Soltetia.BELVERIX.DataLayer.LocationStateEnum State {
            get {
                return this.StateField;
            }
            set {
                this.StateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ULDNr {
            get {
                return this.ULDNrField;
            }
            set {
                this.ULDNrField = value;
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
        public string TrackingPoint { get; set; }
    }
}
