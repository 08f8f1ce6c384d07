namespace Soltetia.BELVERIX.MessageHandler {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BELVERIXBagCounters", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.MessageHandler")]
    public class BELVERIXBagCounters : object {
        
        private System.Nullable<int> LoadedField;
        
        private System.Nullable<int> NoneField;
        
        private System.Nullable<int> NotLoadedField;
        
        private System.Nullable<int> OffloadPendingField;
        
        private System.Nullable<int> OffloadedField;
        
        private System.Nullable<int> RushBagsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Loaded {
            get {
                return this.LoadedField;
            }
            set {
                this.LoadedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> None {
            get {
                return this.NoneField;
            }
            set {
                this.NoneField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> NotLoaded {
            get {
                return this.NotLoadedField;
            }
            set {
                this.NotLoadedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> OffloadPending {
            get {
                return this.OffloadPendingField;
            }
            set {
                this.OffloadPendingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Offloaded {
            get {
                return this.OffloadedField;
            }
            set {
                this.OffloadedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> RushBags {
            get {
                return this.RushBagsField;
            }
            set {
                this.RushBagsField = value;
            }
        }
    }
}
