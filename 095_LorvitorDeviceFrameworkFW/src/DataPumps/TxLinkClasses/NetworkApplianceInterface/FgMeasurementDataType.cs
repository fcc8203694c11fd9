namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    public partial class FgMeasurementDataType {
        
        private float tidalVolumeField;
        
        private bool tidalVolumeFieldSpecified;
        
        private float inspiratoryTimeField;
        
        private bool inspiratoryTimeFieldSpecified;
        
        private float fFLField;
        
        private bool fFLFieldSpecified;
        
        private int iEPercentField;
        
        private bool iEPercentFieldSpecified;
        
        private int iERatioField;
        
        private bool iERatioFieldSpecified;
        
        private float tgtInspirationPressureField;
        
        private bool tgtInspirationPressureFieldSpecified;
        
        private float tgtExpirationPressureField;
        
        private bool tgtExpirationPressureFieldSpecified;
        
        private float pressureSupportField;
        
        private bool pressureSupportFieldSpecified;
        
        private float cPAPSetPressureField;
        
        private bool cPAPSetPressureFieldSpecified;
        
        private float expiratoryTimeField;
        
        private bool expiratoryTimeFieldSpecified;
        
        private float patientFlowField;
        
        private bool patientFlowFieldSpecified;
        
        private float maskPressureField;
        
        private bool maskPressureFieldSpecified;
        
        private float instantLeakField;
        
        private bool instantLeakFieldSpecified;
        
        private TriggerValueType triggerCycleField;
        
        private bool triggerCycleFieldSpecified;
        
        private float minuteVentilationField;
        
        private bool minuteVentilationFieldSpecified;
        
        private float respiratoryRateField;
        
        private bool respiratoryRateFieldSpecified;
        
        private float filteredLeakField;
        
        private bool filteredLeakFieldSpecified;
        
        private float targetVentilationField;
        
        private bool targetVentilationFieldSpecified;
        
        private int pulseRateField;
        
        private bool pulseRateFieldSpecified;
        
        private int spO2Field;
        
        private bool spO2FieldSpecified;
        
        private int fiO2Field;
        
        private bool fiO2FieldSpecified;

        private float achievedAlveolarVentilationField;

        private bool achievedAlveolarVentilationFieldSpecified;

        public float TidalVolume {
            get {
                return this.tidalVolumeField;
            }
            set {
                this.tidalVolumeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TidalVolumeSpecified {
            get {
                return this.tidalVolumeFieldSpecified;
            }
            set {
                this.tidalVolumeFieldSpecified = value;
            }
        }
        
        public float InspiratoryTime {
            get {
                return this.inspiratoryTimeField;
            }
            set {
                this.inspiratoryTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InspiratoryTimeSpecified {
            get {
                return this.inspiratoryTimeFieldSpecified;
            }
            set {
                this.inspiratoryTimeFieldSpecified = value;
            }
        }
        
        public float FFL {
            get {
                return this.fFLField;
            }
            set {
                this.fFLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FFLSpecified {
            get {
                return this.fFLFieldSpecified;
            }
            set {
                this.fFLFieldSpecified = value;
            }
        }
        
        public int IEPercent {
            get {
                return this.iEPercentField;
            }
            set {
                this.iEPercentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IEPercentSpecified {
            get {
                return this.iEPercentFieldSpecified;
            }
            set {
                this.iEPercentFieldSpecified = value;
            }
        }
        
        public int IERatio {
            get {
                return this.iERatioField;
            }
            set {
                this.iERatioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IERatioSpecified {
            get {
                return this.iERatioFieldSpecified;
            }
            set {
                this.iERatioFieldSpecified = value;
            }
        }
        
        public float TgtInspirationPressure {
            get {
                return this.tgtInspirationPressureField;
            }
            set {
                this.tgtInspirationPressureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TgtInspirationPressureSpecified {
            get {
                return this.tgtInspirationPressureFieldSpecified;
            }
            set {
                this.tgtInspirationPressureFieldSpecified = value;
            }
        }
        
        public float TgtExpirationPressure {
            get {
                return this.tgtExpirationPressureField;
            }
            set {
                this.tgtExpirationPressureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TgtExpirationPressureSpecified {
            get {
                return this.tgtExpirationPressureFieldSpecified;
            }
            set {
                this.tgtExpirationPressureFieldSpecified = value;
            }
        }
        
        public float PressureSupport {
            get {
                return this.pressureSupportField;
            }
            set {
                this.pressureSupportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PressureSupportSpecified {
            get {
                return this.pressureSupportFieldSpecified;
            }
            set {
                this.pressureSupportFieldSpecified = value;
            }
        }
        
        public float CPAPSetPressure {
            get {
                return this.cPAPSetPressureField;
            }
            set {
                this.cPAPSetPressureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CPAPSetPressureSpecified {
            get {
                return this.cPAPSetPressureFieldSpecified;
            }
            set {
                this.cPAPSetPressureFieldSpecified = value;
            }
        }
        
        public float ExpiratoryTime {
            get {
                return this.expiratoryTimeField;
            }
            set {
                this.expiratoryTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpiratoryTimeSpecified {
            get {
                return this.expiratoryTimeFieldSpecified;
            }
            set {
                this.expiratoryTimeFieldSpecified = value;
            }
        }
        
        public float PatientFlow {
            get {
                return this.patientFlowField;
            }
            set {
                this.patientFlowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PatientFlowSpecified {
            get {
                return this.patientFlowFieldSpecified;
            }
            set {
                this.patientFlowFieldSpecified = value;
            }
        }
        
        public float MaskPressure {
            get {
                return this.maskPressureField;
            }
            set {
                this.maskPressureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaskPressureSpecified {
            get {
                return this.maskPressureFieldSpecified;
            }
            set {
                this.maskPressureFieldSpecified = value;
            }
        }
        
        public float InstantLeak {
            get {
                return this.instantLeakField;
            }
            set {
                this.instantLeakField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstantLeakSpecified {
            get {
                return this.instantLeakFieldSpecified;
            }
            set {
                this.instantLeakFieldSpecified = value;
            }
        }
        
        public TriggerValueType TriggerCycle {
            get {
                return this.triggerCycleField;
            }
            set {
                this.triggerCycleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TriggerCycleSpecified {
            get {
                return this.triggerCycleFieldSpecified;
            }
            set {
                this.triggerCycleFieldSpecified = value;
            }
        }
        
        public float MinuteVentilation {
            get {
                return this.minuteVentilationField;
            }
            set {
                this.minuteVentilationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinuteVentilationSpecified {
            get {
                return this.minuteVentilationFieldSpecified;
            }
            set {
                this.minuteVentilationFieldSpecified = value;
            }
        }
        
        public float RespiratoryRate {
            get {
                return this.respiratoryRateField;
            }
            set {
                this.respiratoryRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RespiratoryRateSpecified {
            get {
                return this.respiratoryRateFieldSpecified;
            }
            set {
                this.respiratoryRateFieldSpecified = value;
            }
        }
        
        public float FilteredLeak {
            get {
                return this.filteredLeakField;
            }
            set {
                this.filteredLeakField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FilteredLeakSpecified {
            get {
                return this.filteredLeakFieldSpecified;
            }
            set {
                this.filteredLeakFieldSpecified = value;
            }
        }
        
        public float TargetVentilation {
            get {
                return this.targetVentilationField;
            }
            set {
                this.targetVentilationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TargetVentilationSpecified {
            get {
                return this.targetVentilationFieldSpecified;
            }
            set {
                this.targetVentilationFieldSpecified = value;
            }
        }
        
        public int PulseRate {
            get {
                return this.pulseRateField;
            }
            set {
                this.pulseRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PulseRateSpecified {
            get {
                return this.pulseRateFieldSpecified;
            }
            set {
                this.pulseRateFieldSpecified = value;
            }
        }
        
        public int SpO2 {
            get {
                return this.spO2Field;
            }
            set {
                this.spO2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpO2Specified {
            get {
                return this.spO2FieldSpecified;
            }
            set {
                this.spO2FieldSpecified = value;
            }
        }
        
        public int FiO2 {
            get {
                return this.fiO2Field;
            }
            set {
                this.fiO2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FiO2Specified {
            get {
                return this.fiO2FieldSpecified;
            }
            set {
                this.fiO2FieldSpecified = value;
            }
        }

        public float AchievedAlveolarVentilation {
            get {
                return this.achievedAlveolarVentilationField;
            }
            set {
                this.achievedAlveolarVentilationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AchievedAlveolarVentilationSpecified {
            get {
                return this.achievedAlveolarVentilationFieldSpecified;
            }
            set {
                this.achievedAlveolarVentilationFieldSpecified = value;
            }
        }
    }
}
