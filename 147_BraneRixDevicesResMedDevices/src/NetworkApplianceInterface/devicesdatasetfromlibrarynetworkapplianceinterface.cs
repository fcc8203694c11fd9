namespace NetworkApplianceInterface {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    public partial class InfoType {
        
        private string nameField;
        
        private string iPField;
        
        private string uUIDField;
        
        private string mACField;
        
        private string serialNoField;
        
        private string sWVersionField;
        
        private string bLVersionField;
        
        private bool lEDEnabledField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string IP {
            get {
                return this.iPField;
            }
            set {
                this.iPField = value;
            }
        }
        
        /// <remarks/>
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        /// <remarks/>
        public string MAC {
            get {
                return this.mACField;
            }
            set {
                this.mACField = value;
            }
        }
        
        /// <remarks/>
        public string SerialNo {
            get {
                return this.serialNoField;
            }
            set {
                this.serialNoField = value;
            }
        }
        
        /// <remarks/>
        public string SWVersion {
            get {
                return this.sWVersionField;
            }
            set {
                this.sWVersionField = value;
            }
        }
        
        /// <remarks/>
        public string BLVersion {
            get {
                return this.bLVersionField;
            }
            set {
                this.bLVersionField = value;
            }
        }
        
        /// <remarks/>
        public bool LEDEnabled {
            get {
                return this.lEDEnabledField;
            }
            set {
                this.lEDEnabledField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    public partial class ParamGroupType {
        
        private float pressureField;
        
        private bool pressureFieldSpecified;
        
        private float ePAPField;
        
        private bool ePAPFieldSpecified;
        
        private float cSMinEPAPField;
        
        private bool cSMinEPAPFieldSpecified;
        
        private float iPAPField;
        
        private bool iPAPFieldSpecified;
        
        private float pSField;
        
        private bool pSFieldSpecified;
        
        private float eEPField;
        
        private bool eEPFieldSpecified;
        
        private float pEEPField;
        
        private bool pEEPFieldSpecified;
        
        private string eEPRInhaleField;
        
        private string eEPREnableField;
        
        private float rrField;
        
        private bool rrFieldSpecified;
        
        private float tiField;
        
        private bool tiFieldSpecified;
        
        private float tiMaxField;
        
        private bool tiMaxFieldSpecified;
        
        private float tiMinField;
        
        private bool tiMinFieldSpecified;
        
        private float pSmaxField;
        
        private bool pSmaxFieldSpecified;
        
        private float pSminField;
        
        private bool pSminFieldSpecified;
        
        private string riseTimeField;
        
        private string riseTimeControlField;
        
        private string fallTimeField;
        
        private string humidifierField;
        
        private string humidifierEnableField;
        
        private string externalHumidifierField;
        
        private string temperatureUnitField;
        
        private string heatedTubeDegCField;
        
        private string heatedTubeDegFField;
        
        private string climate_degFField;
        
        private string climateEnableField;
        
        private string climateField;
        
        private int patientHeightField;
        
        private bool patientHeightFieldSpecified;
        
        private string sModeEBWField;
        
        private string sModeBackupRateField;
        
        private string autoSoftField;
        
        private string triggerField;
        
        private string cycleField;
        
        private string maskField;
        
        private string exhaleField;
        
        private string txModeField;
        
        private string cSAutoEPAPField;
        
        private float cSMaxPressureField;
        
        private bool cSMaxPressureFieldSpecified;
        
        private float cSMinTVField;
        
        private bool cSMinTVFieldSpecified;
        
        private float cSMaxEPAPField;
        
        private bool cSMaxEPAPFieldSpecified;
        
        private float minEPAPField;
        
        private bool minEPAPFieldSpecified;
        
        private float maxIPAPField;
        
        private bool maxIPAPFieldSpecified;
        
        private float iVAPS_EPAPField;
        
        private bool iVAPS_EPAPFieldSpecified;
        
        private float minPSField;
        
        private bool minPSFieldSpecified;
        
        private float maxPSField;
        
        private bool maxPSFieldSpecified;
        
        private int maxTiOnTtotField;
        
        private bool maxTiOnTtotFieldSpecified;
        
        private float minAPAPField;
        
        private bool minAPAPFieldSpecified;
        
        private float maxAPAPField;
        
        private bool maxAPAPFieldSpecified;
        
        private int ePRLevelField;
        
        private bool ePRLevelFieldSpecified;
        
        private float aSVAuto_MinPSField;
        
        private bool aSVAuto_MinPSFieldSpecified;
        
        private float aSVAuto_MaxPSField;
        
        private bool aSVAuto_MaxPSFieldSpecified;
        
        private float aSVAuto_MinEPAPField;
        
        private bool aSVAuto_MinEPAPFieldSpecified;
        
        private float aSVAuto_MaxEPAPField;
        
        private bool aSVAuto_MaxEPAPFieldSpecified;
        
        private string iVAPS_LearnTargetField;
        
        private float tgtAlveolarVentilationField;
        
        private bool tgtAlveolarVentilationFieldSpecified;
        
        private float tgtMinuteVentilationField;
        
        private bool tgtMinuteVentilationFieldSpecified;
        
        private float tgtRespiratoryRateField;
        
        private bool tgtRespiratoryRateFieldSpecified;
        
        private float tempMinuteVentilationField;
        
        private bool tempMinuteVentilationFieldSpecified;
        
        private float tempRespiratoryRateField;
        
        private bool tempRespiratoryRateFieldSpecified;
        
        /// <remarks/>
        public float Pressure {
            get {
                return this.pressureField;
            }
            set {
                this.pressureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PressureSpecified {
            get {
                return this.pressureFieldSpecified;
            }
            set {
                this.pressureFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float EPAP {
            get {
                return this.ePAPField;
            }
            set {
                this.ePAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EPAPSpecified {
            get {
                return this.ePAPFieldSpecified;
            }
            set {
                this.ePAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float CSMinEPAP {
            get {
                return this.cSMinEPAPField;
            }
            set {
                this.cSMinEPAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CSMinEPAPSpecified {
            get {
                return this.cSMinEPAPFieldSpecified;
            }
            set {
                this.cSMinEPAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float IPAP {
            get {
                return this.iPAPField;
            }
            set {
                this.iPAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IPAPSpecified {
            get {
                return this.iPAPFieldSpecified;
            }
            set {
                this.iPAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float PS {
            get {
                return this.pSField;
            }
            set {
                this.pSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PSSpecified {
            get {
                return this.pSFieldSpecified;
            }
            set {
                this.pSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float EEP {
            get {
                return this.eEPField;
            }
            set {
                this.eEPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EEPSpecified {
            get {
                return this.eEPFieldSpecified;
            }
            set {
                this.eEPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float PEEP {
            get {
                return this.pEEPField;
            }
            set {
                this.pEEPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PEEPSpecified {
            get {
                return this.pEEPFieldSpecified;
            }
            set {
                this.pEEPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string EPRInhale {
            get {
                return this.eEPRInhaleField;
            }
            set {
                this.eEPRInhaleField = value;
            }
        }
        
        /// <remarks/>
        public string EPREnable {
            get {
                return this.eEPREnableField;
            }
            set {
                this.eEPREnableField = value;
            }
        }
        
        /// <remarks/>
        public float RR {
            get {
                return this.rrField;
            }
            set {
                this.rrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RRSpecified {
            get {
                return this.rrFieldSpecified;
            }
            set {
                this.rrFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float Ti {
            get {
                return this.tiField;
            }
            set {
                this.tiField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TiSpecified {
            get {
                return this.tiFieldSpecified;
            }
            set {
                this.tiFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float TiMax {
            get {
                return this.tiMaxField;
            }
            set {
                this.tiMaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TiMaxSpecified {
            get {
                return this.tiMaxFieldSpecified;
            }
            set {
                this.tiMaxFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float TiMin {
            get {
                return this.tiMinField;
            }
            set {
                this.tiMinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TiMinSpecified {
            get {
                return this.tiMinFieldSpecified;
            }
            set {
                this.tiMinFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float PSmax {
            get {
                return this.pSmaxField;
            }
            set {
                this.pSmaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PSmaxSpecified {
            get {
                return this.pSmaxFieldSpecified;
            }
            set {
                this.pSmaxFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float PSmin {
            get {
                return this.pSminField;
            }
            set {
                this.pSminField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PSminSpecified {
            get {
                return this.pSminFieldSpecified;
            }
            set {
                this.pSminFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string RiseTime {
            get {
                return this.riseTimeField;
            }
            set {
                this.riseTimeField = value;
            }
        }
        
        /// <remarks/>
        public string RiseTimeControl {
            get {
                return this.riseTimeControlField;
            }
            set {
                this.riseTimeControlField = value;
            }
        }
        
        /// <remarks/>
        public string FallTime {
            get {
                return this.fallTimeField;
            }
            set {
                this.fallTimeField = value;
            }
        }
        
        /// <remarks/>
        public string Humidifier {
            get {
                return this.humidifierField;
            }
            set {
                this.humidifierField = value;
            }
        }
        
        /// <remarks/>
        public string HumidifierEnable {
            get {
                return this.humidifierEnableField;
            }
            set {
                this.humidifierEnableField = value;
            }
        }
        
        /// <remarks/>
        public string ExternalHumidifier {
            get {
                return this.externalHumidifierField;
            }
            set {
                this.externalHumidifierField = value;
            }
        }
        
        /// <remarks/>
        public string TemperatureUnit {
            get {
                return this.temperatureUnitField;
            }
            set {
                this.temperatureUnitField = value;
            }
        }
        
        /// <remarks/>
        public string HeatedTubeDegC {
            get {
                return this.heatedTubeDegCField;
            }
            set {
                this.heatedTubeDegCField = value;
            }
        }
        
        /// <remarks/>
        public string HeatedTubeDegF {
            get {
                return this.heatedTubeDegFField;
            }
            set {
                this.heatedTubeDegFField = value;
            }
        }
        
        /// <remarks/>
        public string Climate_degF {
            get {
                return this.climate_degFField;
            }
            set {
                this.climate_degFField = value;
            }
        }
        
        /// <remarks/>
        public string ClimateEnable {
            get {
                return this.climateEnableField;
            }
            set {
                this.climateEnableField = value;
            }
        }
        
        /// <remarks/>
        public string Climate {
            get {
                return this.climateField;
            }
            set {
                this.climateField = value;
            }
        }
        
        /// <remarks/>
        public int PatientHeight {
            get {
                return this.patientHeightField;
            }
            set {
                this.patientHeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PatientHeightSpecified {
            get {
                return this.patientHeightFieldSpecified;
            }
            set {
                this.patientHeightFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string SModeEBW {
            get {
                return this.sModeEBWField;
            }
            set {
                this.sModeEBWField = value;
            }
        }
        
        /// <remarks/>
        public string SModeBackupRate {
            get {
                return this.sModeBackupRateField;
            }
            set {
                this.sModeBackupRateField = value;
            }
        }
        
        /// <remarks/>
        public string AutoSoft {
            get {
                return this.autoSoftField;
            }
            set {
                this.autoSoftField = value;
            }
        }
        
        /// <remarks/>
        public string Trigger {
            get {
                return this.triggerField;
            }
            set {
                this.triggerField = value;
            }
        }
        
        /// <remarks/>
        public string Cycle {
            get {
                return this.cycleField;
            }
            set {
                this.cycleField = value;
            }
        }
        
        /// <remarks/>
        public string Mask {
            get {
                return this.maskField;
            }
            set {
                this.maskField = value;
            }
        }
        
        /// <remarks/>
        public string Exhale {
            get {
                return this.exhaleField;
            }
            set {
                this.exhaleField = value;
            }
        }
        
        /// <remarks/>
        public string TxMode {
            get {
                return this.txModeField;
            }
            set {
                this.txModeField = value;
            }
        }
        
        /// <remarks/>
        public string CSAutoEPAP {
            get {
                return this.cSAutoEPAPField;
            }
            set {
                this.cSAutoEPAPField = value;
            }
        }
        
        /// <remarks/>
        public float CSMaxPressure {
            get {
                return this.cSMaxPressureField;
            }
            set {
                this.cSMaxPressureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CSMaxPressureSpecified {
            get {
                return this.cSMaxPressureFieldSpecified;
            }
            set {
                this.cSMaxPressureFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float CSMinTV {
            get {
                return this.cSMinTVField;
            }
            set {
                this.cSMinTVField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CSMinTVSpecified {
            get {
                return this.cSMinTVFieldSpecified;
            }
            set {
                this.cSMinTVFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float CSMaxEPAP {
            get {
                return this.cSMaxEPAPField;
            }
            set {
                this.cSMaxEPAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CSMaxEPAPSpecified {
            get {
                return this.cSMaxEPAPFieldSpecified;
            }
            set {
                this.cSMaxEPAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float MinEPAP {
            get {
                return this.minEPAPField;
            }
            set {
                this.minEPAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinEPAPSpecified {
            get {
                return this.minEPAPFieldSpecified;
            }
            set {
                this.minEPAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float MaxIPAP {
            get {
                return this.maxIPAPField;
            }
            set {
                this.maxIPAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxIPAPSpecified {
            get {
                return this.maxIPAPFieldSpecified;
            }
            set {
                this.maxIPAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float IVAPS_EPAP {
            get {
                return this.iVAPS_EPAPField;
            }
            set {
                this.iVAPS_EPAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IVAPS_EPAPSpecified {
            get {
                return this.iVAPS_EPAPFieldSpecified;
            }
            set {
                this.iVAPS_EPAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float MinPS {
            get {
                return this.minPSField;
            }
            set {
                this.minPSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinPSSpecified {
            get {
                return this.minPSFieldSpecified;
            }
            set {
                this.minPSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float MaxPS {
            get {
                return this.maxPSField;
            }
            set {
                this.maxPSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxPSSpecified {
            get {
                return this.maxPSFieldSpecified;
            }
            set {
                this.maxPSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int MaxTiOnTtot {
            get {
                return this.maxTiOnTtotField;
            }
            set {
                this.maxTiOnTtotField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxTiOnTtotSpecified {
            get {
                return this.maxTiOnTtotFieldSpecified;
            }
            set {
                this.maxTiOnTtotFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float MinAPAP {
            get {
                return this.minAPAPField;
            }
            set {
                this.minAPAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinAPAPSpecified {
            get {
                return this.minAPAPFieldSpecified;
            }
            set {
                this.minAPAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float MaxAPAP {
            get {
                return this.maxAPAPField;
            }
            set {
                this.maxAPAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxAPAPSpecified {
            get {
                return this.maxAPAPFieldSpecified;
            }
            set {
                this.maxAPAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int EPRLevel {
            get {
                return this.ePRLevelField;
            }
            set {
                this.ePRLevelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EPRLevelSpecified {
            get {
                return this.ePRLevelFieldSpecified;
            }
            set {
                this.ePRLevelFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float ASVAuto_MinPS {
            get {
                return this.aSVAuto_MinPSField;
            }
            set {
                this.aSVAuto_MinPSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASVAuto_MinPSSpecified {
            get {
                return this.aSVAuto_MinPSFieldSpecified;
            }
            set {
                this.aSVAuto_MinPSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float ASVAuto_MaxPS {
            get {
                return this.aSVAuto_MaxPSField;
            }
            set {
                this.aSVAuto_MaxPSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASVAuto_MaxPSSpecified {
            get {
                return this.aSVAuto_MaxPSFieldSpecified;
            }
            set {
                this.aSVAuto_MaxPSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float ASVAuto_MinEPAP {
            get {
                return this.aSVAuto_MinEPAPField;
            }
            set {
                this.aSVAuto_MinEPAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASVAuto_MinEPAPSpecified {
            get {
                return this.aSVAuto_MinEPAPFieldSpecified;
            }
            set {
                this.aSVAuto_MinEPAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float ASVAuto_MaxEPAP {
            get {
                return this.aSVAuto_MaxEPAPField;
            }
            set {
                this.aSVAuto_MaxEPAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASVAuto_MaxEPAPSpecified {
            get {
                return this.aSVAuto_MaxEPAPFieldSpecified;
            }
            set {
                this.aSVAuto_MaxEPAPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string IVAPS_LearnTarget {
            get {
                return this.iVAPS_LearnTargetField;
            }
            set {
                this.iVAPS_LearnTargetField = value;
            }
        }
        
        /// <remarks/>
        public float TgtAlveolarVentilation {
            get {
                return this.tgtAlveolarVentilationField;
            }
            set {
                this.tgtAlveolarVentilationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TgtAlveolarVentilationSpecified {
            get {
                return this.tgtAlveolarVentilationFieldSpecified;
            }
            set {
                this.tgtAlveolarVentilationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float TgtMinuteVentilation {
            get {
                return this.tgtMinuteVentilationField;
            }
            set {
                this.tgtMinuteVentilationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TgtMinuteVentilationSpecified {
            get {
                return this.tgtMinuteVentilationFieldSpecified;
            }
            set {
                this.tgtMinuteVentilationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float TgtRespiratoryRate {
            get {
                return this.tgtRespiratoryRateField;
            }
            set {
                this.tgtRespiratoryRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TgtRespiratoryRateSpecified {
            get {
                return this.tgtRespiratoryRateFieldSpecified;
            }
            set {
                this.tgtRespiratoryRateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float TempMinuteVentilation {
            get {
                return this.tempMinuteVentilationField;
            }
            set {
                this.tempMinuteVentilationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TempMinuteVentilationSpecified {
            get {
                return this.tempMinuteVentilationFieldSpecified;
            }
            set {
                this.tempMinuteVentilationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float TempRespiratoryRate {
            get {
                return this.tempRespiratoryRateField;
            }
            set {
                this.tempRespiratoryRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TempRespiratoryRateSpecified {
            get {
                return this.tempRespiratoryRateFieldSpecified;
            }
            set {
                this.tempRespiratoryRateFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.resmed.com.au/WebService/", IsNullable=false)]
    public partial class SessionCredentials : System.Web.Services.Protocols.SoapHeader {
        
        private string userNameField;
        
        private string passwordField;
        
        private int sessionIdField;
        
        /// <remarks/>
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        /// <remarks/>
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <remarks/>
        public int SessionId {
            get {
                return this.sessionIdField;
            }
            set {
                this.sessionIdField = value;
            }
        }
    }
}
