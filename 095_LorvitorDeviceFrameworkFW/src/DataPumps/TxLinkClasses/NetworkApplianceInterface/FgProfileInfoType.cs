namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    public partial class FgProfileInfoType {
        
        private string profilesAvailableField;
        
        private string activeProfileField;
        
        private string profile1NameField;

        private string profile2NameField;

        public string ProfilesAvailable {
            get {
                return this.profilesAvailableField;
            }
            set {
                this.profilesAvailableField = value;
            }
        }
        
        public string ActiveProfile {
            get {
                return this.activeProfileField;
            }
            set {
                this.activeProfileField = value;
            }
        }
        
        public string Profile1Name {
            get {
                return this.profile1NameField;
            }
            set {
                this.profile1NameField = value;
            }
        }

        public string Profile2Name {
            get {
                return this.profile2NameField;
            }
            set {
                this.profile2NameField = value;
            }
        }
    }
}
