namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    public partial class FgStatusType {
        
        private string serialNumberField;
        
        private string operationModeField;
        
        private AlarmStatusType[] activeAlarmField;
        
        private ControlGroupType controlsField;

        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        public string OperationMode {
            get {
                return this.operationModeField;
            }
            set {
                this.operationModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ID", IsNullable=false)]
        public AlarmStatusType[] ActiveAlarm {
            get {
                return this.activeAlarmField;
            }
            set {
                this.activeAlarmField = value;
            }
        }
        
        public ControlGroupType Controls {
            get {
                return this.controlsField;
            }
            set {
                this.controlsField = value;
            }
        }
    }
}
