namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    public partial class InfoType {
        
        private string serialNoField;
        
        private string sWVersionField;
        
        private string bLVersionField;
        
        private string nameField;
        
        private string mACField;
        
        private string uUIDField;
        
        private string ipField;
        
        private bool lEDEnabledField;

        public string SerialNo {
            get {
                return this.serialNoField;
            }
            set {
                this.serialNoField = value;
            }
        }
        
        public string SWVersion {
            get {
                return this.sWVersionField;
            }
            set {
                this.sWVersionField = value;
            }
        }
        
        public string BLVersion {
            get {
                return this.bLVersionField;
            }
            set {
                this.bLVersionField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string MAC {
            get {
                return this.mACField;
            }
            set {
                this.mACField = value;
            }
        }
        
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        public string IP {
            get {
                return this.ipField;
            }
            set {
                this.ipField = value;
            }
        }
        
        public bool LEDEnabled {
            get {
                return this.lEDEnabledField;
            }
            set {
                this.lEDEnabledField = value;
            }
        }
    }
}
