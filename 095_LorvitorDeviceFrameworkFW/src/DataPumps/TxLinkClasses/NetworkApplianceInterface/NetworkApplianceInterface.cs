namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    public class ParamGroupType {
        
        private string txModeField;
        
        private float pressureField;
        
        private bool pressureFieldSpecified;
        
        private int ePRLevelField;
        
        private bool ePRLevelFieldSpecified;
        
        private string ePRInhaleField;
        
        private float maxAPAPField;
        
        private bool maxAPAPFieldSpecified;
        
        private float minAPAPField;
        
        private bool minAPAPFieldSpecified;
        
        private float maxIPAPField;
        
        private bool maxIPAPFieldSpecified;
        
        private float minEPAPField;
        
        private bool minEPAPFieldSpecified;
        
        private float psField;
        
        private bool psFieldSpecified;
        
        private string exhaleField;
        
        private float iPAPField;
        
        private bool iPAPFieldSpecified;
        
        private float ePAPField;
        
        private bool ePAPFieldSpecified;
        
        private float rrField;
        
        private bool rrFieldSpecified;
        
        private float tiField;
        
        private bool tiFieldSpecified;
        
        private float tiMaxField;
        
        private bool tiMaxFieldSpecified;
        
        private float tiMinField;
        
        private bool tiMinFieldSpecified;
        
        private string triggerField;
        
        private string cycleField;
        
        private string riseTimeField;
        
        private float eEPField;
        
        private bool eEPFieldSpecified;
        
        private float minPSField;
        
        private bool minPSFieldSpecified;
        
        private float maxPSField;
        
        private bool maxPSFieldSpecified;
        
        private string maskField;
        
        private string humidifierField;
        
        private string climateField;
        
        private string climate_degFField;
        
        private string heatedTubeDegCField;
        
        private string heatedTubeDegFField;
        
        private string externalHumidifierField;
        
        private float tgtMinuteVentilationField;
        
        private bool tgtMinuteVentilationFieldSpecified;
        
        private float tgtRespiratoryRateField;
        
        private bool tgtRespiratoryRateFieldSpecified;
        
        private float pSmaxField;
        
        private bool pSmaxFieldSpecified;
        
        private float pSminField;
        
        private bool pSminFieldSpecified;
        
        private int patientHeightField;
        
        private bool patientHeightFieldSpecified;
        
        private float tempMinuteVentilationField;
        
        private bool tempMinuteVentilationFieldSpecified;
        
        private float tempRespiratoryRateField;
        
        private bool tempRespiratoryRateFieldSpecified;
        
        private float pEEPField;
        
        private bool pEEPFieldSpecified;
        
        private string fallTimeField;
        
        private int maxTiOnTtotField;
        
        private bool maxTiOnTtotFieldSpecified;
        
        private string cSAutoEPAPField;
        
        private float cSMinEPAPField;
        
        private bool cSMinEPAPFieldSpecified;
        
        private float cSMaxEPAPField;
        
        private bool cSMaxEPAPFieldSpecified;
        
        private float cSMinTVField;
        
        private bool cSMinTVFieldSpecified;
        
        private float tgtAlveolarVentilationField;
        
        private bool tgtAlveolarVentilationFieldSpecified;
        
        private string sModeEBWField;
        
        private string sModeBackupRateField;
        
        private float cSMaxPressureField;
        
        private bool cSMaxPressureFieldSpecified;
        
        private float aSVAuto_MinEPAPField;
        
        private bool aSVAuto_MinEPAPFieldSpecified;
        
        private float aSVAuto_MaxEPAPField;
        
        private bool aSVAuto_MaxEPAPFieldSpecified;
        
        private float aSVAuto_MinPSField;
        
        private bool aSVAuto_MinPSFieldSpecified;
        
        private float aSVAuto_MaxPSField;
        
        private bool aSVAuto_MaxPSFieldSpecified;
        
        private float iVAPS_EPAPField;
        
        private bool iVAPS_EPAPFieldSpecified;
        
        private string iVAPS_LearnTargetField;
        
        private string ePREnableField;
        
        private string temperatureUnitField;
        
        private string autoSoftField;
        
        private string humidifierEnableField;
        
        private string climateEnableField;
        
        private string riseTimeControlField;
        
        private string tgtPatientRateControlField;
        
        private float tgtPatientRateField;
        
        private bool tgtPatientRateFieldSpecified;
        
        private string autoEPAPField;
        
        private float ePAPminField;
        
        private bool ePAPminFieldSpecified;
        
        private float ePAPmaxField;
        
        private bool ePAPmaxFieldSpecified;
        
        public string TxMode {
            get {
                return this.txModeField;
            }
            set {
                this.txModeField = value;
            }
        }
        
        public float Pressure {
            get {
                return this.pressureField;
            }
            set {
                this.pressureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PressureSpecified {
            get {
                return this.pressureFieldSpecified;
            }
            set {
                this.pressureFieldSpecified = value;
            }
        }
        
        public int EPRLevel {
            get {
                return this.ePRLevelField;
            }
            set {
                this.ePRLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EPRLevelSpecified {
            get {
                return this.ePRLevelFieldSpecified;
            }
            set {
                this.ePRLevelFieldSpecified = value;
            }
        }
        
        public string EPRInhale {
            get {
                return this.ePRInhaleField;
            }
            set {
                this.ePRInhaleField = value;
            }
        }
        
        public float MaxAPAP {
            get {
                return this.maxAPAPField;
            }
            set {
                this.maxAPAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxAPAPSpecified {
            get {
                return this.maxAPAPFieldSpecified;
            }
            set {
                this.maxAPAPFieldSpecified = value;
            }
        }
        
        public float MinAPAP {
            get {
                return this.minAPAPField;
            }
            set {
                this.minAPAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinAPAPSpecified {
            get {
                return this.minAPAPFieldSpecified;
            }
            set {
                this.minAPAPFieldSpecified = value;
            }
        }
        
        public float MaxIPAP {
            get {
                return this.maxIPAPField;
            }
            set {
                this.maxIPAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxIPAPSpecified {
            get {
                return this.maxIPAPFieldSpecified;
            }
            set {
                this.maxIPAPFieldSpecified = value;
            }
        }
        
        public float MinEPAP {
            get {
                return this.minEPAPField;
            }
            set {
                this.minEPAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinEPAPSpecified {
            get {
                return this.minEPAPFieldSpecified;
            }
            set {
                this.minEPAPFieldSpecified = value;
            }
        }
        
        public float PS {
            get {
                return this.psField;
            }
            set {
                this.psField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PSSpecified {
            get {
                return this.psFieldSpecified;
            }
            set {
                this.psFieldSpecified = value;
            }
        }
        
        public string Exhale {
            get {
                return this.exhaleField;
            }
            set {
                this.exhaleField = value;
            }
        }
        
        public float IPAP {
            get {
                return this.iPAPField;
            }
            set {
                this.iPAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IPAPSpecified {
            get {
                return this.iPAPFieldSpecified;
            }
            set {
                this.iPAPFieldSpecified = value;
            }
        }
        
        public float EPAP {
            get {
                return this.ePAPField;
            }
            set {
                this.ePAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EPAPSpecified {
            get {
                return this.ePAPFieldSpecified;
            }
            set {
                this.ePAPFieldSpecified = value;
            }
        }
        
        public float RR {
            get {
                return this.rrField;
            }
            set {
                this.rrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RRSpecified {
            get {
                return this.rrFieldSpecified;
            }
            set {
                this.rrFieldSpecified = value;
            }
        }
        
        public float Ti {
            get {
                return this.tiField;
            }
            set {
                this.tiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TiSpecified {
            get {
                return this.tiFieldSpecified;
            }
            set {
                this.tiFieldSpecified = value;
            }
        }
        
        public float TiMax {
            get {
                return this.tiMaxField;
            }
            set {
                this.tiMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TiMaxSpecified {
            get {
                return this.tiMaxFieldSpecified;
            }
            set {
                this.tiMaxFieldSpecified = value;
            }
        }
        
        public float TiMin {
            get {
                return this.tiMinField;
            }
            set {
                this.tiMinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TiMinSpecified {
            get {
                return this.tiMinFieldSpecified;
            }
            set {
                this.tiMinFieldSpecified = value;
            }
        }
        
        public string Trigger {
            get {
                return this.triggerField;
            }
            set {
                this.triggerField = value;
            }
        }
        
        public string Cycle {
            get {
                return this.cycleField;
            }
            set {
                this.cycleField = value;
            }
        }
        
        public string RiseTime {
            get {
                return this.riseTimeField;
            }
            set {
                this.riseTimeField = value;
            }
        }
        
        public float EEP {
            get {
                return this.eEPField;
            }
            set {
                this.eEPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EEPSpecified {
            get {
                return this.eEPFieldSpecified;
            }
            set {
                this.eEPFieldSpecified = value;
            }
        }
        
        public float MinPS {
            get {
                return this.minPSField;
            }
            set {
                this.minPSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinPSSpecified {
            get {
                return this.minPSFieldSpecified;
            }
            set {
                this.minPSFieldSpecified = value;
            }
        }
        
        public float MaxPS {
            get {
                return this.maxPSField;
            }
            set {
                this.maxPSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxPSSpecified {
            get {
                return this.maxPSFieldSpecified;
            }
            set {
                this.maxPSFieldSpecified = value;
            }
        }
        
        public string Mask {
            get {
                return this.maskField;
            }
            set {
                this.maskField = value;
            }
        }
        
        public string Humidifier {
            get {
                return this.humidifierField;
            }
            set {
                this.humidifierField = value;
            }
        }
        
        public string Climate {
            get {
                return this.climateField;
            }
            set {
                this.climateField = value;
            }
        }
        
        public string Climate_degF {
            get {
                return this.climate_degFField;
            }
            set {
                this.climate_degFField = value;
            }
        }
        
        public string HeatedTubeDegC {
            get {
                return this.heatedTubeDegCField;
            }
            set {
                this.heatedTubeDegCField = value;
            }
        }
        
        public string HeatedTubeDegF {
            get {
                return this.heatedTubeDegFField;
            }
            set {
                this.heatedTubeDegFField = value;
            }
        }
        
        public string ExternalHumidifier {
            get {
                return this.externalHumidifierField;
            }
            set {
                this.externalHumidifierField = value;
            }
        }
        
        public float TgtMinuteVentilation {
            get {
                return this.tgtMinuteVentilationField;
            }
            set {
                this.tgtMinuteVentilationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TgtMinuteVentilationSpecified {
            get {
                return this.tgtMinuteVentilationFieldSpecified;
            }
            set {
                this.tgtMinuteVentilationFieldSpecified = value;
            }
        }
        
        public float TgtRespiratoryRate {
            get {
                return this.tgtRespiratoryRateField;
            }
            set {
                this.tgtRespiratoryRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TgtRespiratoryRateSpecified {
            get {
                return this.tgtRespiratoryRateFieldSpecified;
            }
            set {
                this.tgtRespiratoryRateFieldSpecified = value;
            }
        }
        
        public float PSmax {
            get {
                return this.pSmaxField;
            }
            set {
                this.pSmaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PSmaxSpecified {
            get {
                return this.pSmaxFieldSpecified;
            }
            set {
                this.pSmaxFieldSpecified = value;
            }
        }
        
        public float PSmin {
            get {
                return this.pSminField;
            }
            set {
                this.pSminField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PSminSpecified {
            get {
                return this.pSminFieldSpecified;
            }
            set {
                this.pSminFieldSpecified = value;
            }
        }
        
        public int PatientHeight {
            get {
                return this.patientHeightField;
            }
            set {
                this.patientHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PatientHeightSpecified {
            get {
                return this.patientHeightFieldSpecified;
            }
            set {
                this.patientHeightFieldSpecified = value;
            }
        }
        
        public float TempMinuteVentilation {
            get {
                return this.tempMinuteVentilationField;
            }
            set {
                this.tempMinuteVentilationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TempMinuteVentilationSpecified {
            get {
                return this.tempMinuteVentilationFieldSpecified;
            }
            set {
                this.tempMinuteVentilationFieldSpecified = value;
            }
        }
        
        public float TempRespiratoryRate {
            get {
                return this.tempRespiratoryRateField;
            }
            set {
                this.tempRespiratoryRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TempRespiratoryRateSpecified {
            get {
                return this.tempRespiratoryRateFieldSpecified;
            }
            set {
                this.tempRespiratoryRateFieldSpecified = value;
            }
        }
        
        public float PEEP {
            get {
                return this.pEEPField;
            }
            set {
                this.pEEPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PEEPSpecified {
            get {
                return this.pEEPFieldSpecified;
            }
            set {
                this.pEEPFieldSpecified = value;
            }
        }
        
        public string FallTime {
            get {
                return this.fallTimeField;
            }
            set {
                this.fallTimeField = value;
            }
        }
        
        public int MaxTiOnTtot {
            get {
                return this.maxTiOnTtotField;
            }
            set {
                this.maxTiOnTtotField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxTiOnTtotSpecified {
            get {
                return this.maxTiOnTtotFieldSpecified;
            }
            set {
                this.maxTiOnTtotFieldSpecified = value;
            }
        }
        
        public string CSAutoEPAP {
            get {
                return this.cSAutoEPAPField;
            }
            set {
                this.cSAutoEPAPField = value;
            }
        }
        
        public float CSMinEPAP {
            get {
                return this.cSMinEPAPField;
            }
            set {
                this.cSMinEPAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CSMinEPAPSpecified {
            get {
                return this.cSMinEPAPFieldSpecified;
            }
            set {
                this.cSMinEPAPFieldSpecified = value;
            }
        }
        
        public float CSMaxEPAP {
            get {
                return this.cSMaxEPAPField;
            }
            set {
                this.cSMaxEPAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CSMaxEPAPSpecified {
            get {
                return this.cSMaxEPAPFieldSpecified;
            }
            set {
                this.cSMaxEPAPFieldSpecified = value;
            }
        }
        
        public float CSMinTV {
            get {
                return this.cSMinTVField;
            }
            set {
                this.cSMinTVField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CSMinTVSpecified {
            get {
                return this.cSMinTVFieldSpecified;
            }
            set {
                this.cSMinTVFieldSpecified = value;
            }
        }
        
        public float TgtAlveolarVentilation {
            get {
                return this.tgtAlveolarVentilationField;
            }
            set {
                this.tgtAlveolarVentilationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TgtAlveolarVentilationSpecified {
            get {
                return this.tgtAlveolarVentilationFieldSpecified;
            }
            set {
                this.tgtAlveolarVentilationFieldSpecified = value;
            }
        }
        
        public string SModeEBW {
            get {
                return this.sModeEBWField;
            }
            set {
                this.sModeEBWField = value;
            }
        }
        
        public string SModeBackupRate {
            get {
                return this.sModeBackupRateField;
            }
            set {
                this.sModeBackupRateField = value;
            }
        }
        
        public float CSMaxPressure {
            get {
                return this.cSMaxPressureField;
            }
            set {
                this.cSMaxPressureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CSMaxPressureSpecified {
            get {
                return this.cSMaxPressureFieldSpecified;
            }
            set {
                this.cSMaxPressureFieldSpecified = value;
            }
        }
        
        public float ASVAuto_MinEPAP {
            get {
                return this.aSVAuto_MinEPAPField;
            }
            set {
                this.aSVAuto_MinEPAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASVAuto_MinEPAPSpecified {
            get {
                return this.aSVAuto_MinEPAPFieldSpecified;
            }
            set {
                this.aSVAuto_MinEPAPFieldSpecified = value;
            }
        }
        
        public float ASVAuto_MaxEPAP {
            get {
                return this.aSVAuto_MaxEPAPField;
            }
            set {
                this.aSVAuto_MaxEPAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASVAuto_MaxEPAPSpecified {
            get {
                return this.aSVAuto_MaxEPAPFieldSpecified;
            }
            set {
                this.aSVAuto_MaxEPAPFieldSpecified = value;
            }
        }
        
        public float ASVAuto_MinPS {
            get {
                return this.aSVAuto_MinPSField;
            }
            set {
                this.aSVAuto_MinPSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASVAuto_MinPSSpecified {
            get {
                return this.aSVAuto_MinPSFieldSpecified;
            }
            set {
                this.aSVAuto_MinPSFieldSpecified = value;
            }
        }
        
        public float ASVAuto_MaxPS {
            get {
                return this.aSVAuto_MaxPSField;
            }
            set {
                this.aSVAuto_MaxPSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASVAuto_MaxPSSpecified {
            get {
                return this.aSVAuto_MaxPSFieldSpecified;
            }
            set {
                this.aSVAuto_MaxPSFieldSpecified = value;
            }
        }
        
        public float IVAPS_EPAP {
            get {
                return this.iVAPS_EPAPField;
            }
            set {
                this.iVAPS_EPAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IVAPS_EPAPSpecified {
            get {
                return this.iVAPS_EPAPFieldSpecified;
            }
            set {
                this.iVAPS_EPAPFieldSpecified = value;
            }
        }
        
        public string IVAPS_LearnTarget {
            get {
                return this.iVAPS_LearnTargetField;
            }
            set {
                this.iVAPS_LearnTargetField = value;
            }
        }
        
        public string EPREnable {
            get {
                return this.ePREnableField;
            }
            set {
                this.ePREnableField = value;
            }
        }
        
        public string TemperatureUnit {
            get {
                return this.temperatureUnitField;
            }
            set {
                this.temperatureUnitField = value;
            }
        }
        
        public string AutoSoft {
            get {
                return this.autoSoftField;
            }
            set {
                this.autoSoftField = value;
            }
        }
        
        public string HumidifierEnable {
            get {
                return this.humidifierEnableField;
            }
            set {
                this.humidifierEnableField = value;
            }
        }
        
        public string ClimateEnable {
            get {
                return this.climateEnableField;
            }
            set {
                this.climateEnableField = value;
            }
        }
        
        public string RiseTimeControl {
            get {
                return this.riseTimeControlField;
            }
            set {
                this.riseTimeControlField = value;
            }
        }
        
        public string TgtPatientRateControl {
            get {
                return this.tgtPatientRateControlField;
            }
            set {
                this.tgtPatientRateControlField = value;
            }
        }
        
        public float TgtPatientRate {
            get {
                return this.tgtPatientRateField;
            }
            set {
                this.tgtPatientRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TgtPatientRateSpecified {
            get {
                return this.tgtPatientRateFieldSpecified;
            }
            set {
                this.tgtPatientRateFieldSpecified = value;
            }
        }
        
        public string AutoEPAP {
            get {
                return this.autoEPAPField;
            }
            set {
                this.autoEPAPField = value;
            }
        }
        
        public float EPAPmin {
            get {
                return this.ePAPminField;
            }
            set {
                this.ePAPminField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EPAPminSpecified {
            get {
                return this.ePAPminFieldSpecified;
            }
            set {
                this.ePAPminFieldSpecified = value;
            }
        }
        
        public float EPAPmax {
            get {
                return this.ePAPmaxField;
            }
            set {
                this.ePAPmaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EPAPmaxSpecified {
            get {
                return this.ePAPmaxFieldSpecified;
            }
            set {
                this.ePAPmaxFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.resmed.com.au/WebService/", IsNullable=false)]
    public class SessionCredentials : System.Web.Services.Protocols.SoapHeader {
        
        private int sessionIdField;
        
        private string userNameField;
        
        private string passwordField;

        public int SessionId {
            get {
                return this.sessionIdField;
            }
            set {
                this.sessionIdField = value;
            }
        }
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    public class SlowStreamDataType {
        
        private StreamDataRowType[] rowField;
        
        private string signalsField;
        
        private System.DateTime startField;
        
        private string ms_incField;

        [System.Xml.Serialization.XmlElementAttribute("Row")]
        public StreamDataRowType[] Row {
            get {
                return this.rowField;
            }
            set {
                this.rowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string signals {
            get {
                return this.signalsField;
            }
            set {
                this.signalsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string ms_inc {
            get {
                return this.ms_incField;
            }
            set {
                this.ms_incField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    public class StreamDataRowType {
        
        private string indexField;
        
        private string msStartOffsetField;
        
        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string msStartOffset {
            get {
                return this.msStartOffsetField;
            }
            set {
                this.msStartOffsetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class closePortCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal closePortCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public closePortResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((closePortResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public class closePortResponse {
        
        private OperationResultType resultField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public class driveAnalogOutput {
        
        private AnalogChannelType channelField;
        
        private AnalogLevelType levelField;

        public AnalogChannelType Channel {
            get {
                return this.channelField;
            }
            set {
                this.channelField = value;
            }
        }
        
        public AnalogLevelType Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class driveAnalogOutputCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal driveAnalogOutputCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public driveAnalogOutputResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((driveAnalogOutputResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public class driveAnalogOutputResponse {
        
        private OperationResultType resultField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getAnalogSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getAnalogSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public getAnalogSettingsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getAnalogSettingsResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public class getAnalogSettingsResponse {
        
        private AnalogSettingType[] settingField;
        
        private OperationResultType resultField;

        [System.Xml.Serialization.XmlElementAttribute("Setting")]
        public AnalogSettingType[] Setting {
            get {
                return this.settingField;
            }
            set {
                this.settingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public getDetailsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getDetailsResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public class getDetailsResponse {
        
        private InfoType infoField;
        
        private OperationResultType resultField;

        public InfoType Info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getFgAlarmSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getFgAlarmSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public getFgAlarmSettingsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getFgAlarmSettingsResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public class getFgAlarmSettingsResponse {
        
        private FgAlarmSettingsType[] fgAlarmSettingField;
        
        private OperationResultType resultField;

        [System.Xml.Serialization.XmlElementAttribute("FgAlarmSetting")]
        public FgAlarmSettingsType[] FgAlarmSetting {
            get {
                return this.fgAlarmSettingField;
            }
            set {
                this.fgAlarmSettingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getFgBufferedDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getFgBufferedDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public getFgBufferedDataResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getFgBufferedDataResponse)(this.results[0]));
            }
        }
    }
}
