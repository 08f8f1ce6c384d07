namespace Soltetia.BELVERIX.MessageHandler {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BELVERIXSettingData", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.MessageHandler")]
    public class BELVERIXSettingData : object {
        
        private string NameField;
        
        private long UpdateVersionField;
        
        private string ValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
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
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
}
