namespace Soltetia.BELVERIX.MessageHandler {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BELVERIXBaggageSubTypeData", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.MessageHandler")]
    public class BELVERIXBaggageSubTypeData : object {
        
        private string AirlineCodeField;
        
        private bool IsEditableField;
        
        private string TypesField;
        
        private long UpdateVersionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AirlineCode {
            get {
                return this.AirlineCodeField;
            }
            set {
                this.AirlineCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEditable {
            get {
                return this.IsEditableField;
            }
            set {
                this.IsEditableField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Types {
            get {
                return this.TypesField;
            }
            set {
                this.TypesField = value;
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
    }
}
