// The names that other parts ask of BraneRix.CommonStrings.Strings and the part lacked, in the generated style
// of the files beside it; their texts are in Strings.resx.
namespace BraneRix.CommonStrings {
    
    public partial class Strings {
        
        public static string Abdo {
            get {
                return ResourceManager.GetString("Abdo", resourceCulture);
            }
        }
        
        public static string AbdoStrain {
            get {
                return ResourceManager.GetString("AbdoStrain", resourceCulture);
            }
        }
        
        public static string Abdominal {
            get {
                return ResourceManager.GetString("Abdominal", resourceCulture);
            }
        }
        
        public static string ActomedWrist {
            get {
                return ResourceManager.GetString("ActomedWrist", resourceCulture);
            }
        }
        
        public static string AnimalSubjectInfo {
            get {
                return ResourceManager.GetString("AnimalSubjectInfo", resourceCulture);
            }
        }
        
        public static string Audio_Volume_dB {
            get {
                return ResourceManager.GetString("Audio_Volume_dB", resourceCulture);
            }
        }
        
        public static string Audio_Volume_dB_Name {
            get {
                return ResourceManager.GetString("Audio_Volume_dB_Name", resourceCulture);
            }
        }
        
        public static string BatteryHourMeter {
            get {
                return ResourceManager.GetString("BatteryHourMeter", resourceCulture);
            }
        }
        
        public static string C3 {
            get {
                return ResourceManager.GetString("C3", resourceCulture);
            }
        }
        
        public static string C3_M2 {
            get {
                return ResourceManager.GetString("C3_M2", resourceCulture);
            }
        }
        
        public static string C3_M2_Name {
            get {
                return ResourceManager.GetString("C3_M2_Name", resourceCulture);
            }
        }
        
        public static string C4 {
            get {
                return ResourceManager.GetString("C4", resourceCulture);
            }
        }
        
        public static string C4_M1 {
            get {
                return ResourceManager.GetString("C4_M1", resourceCulture);
            }
        }
        
        public static string C4_M1_Name {
            get {
                return ResourceManager.GetString("C4_M1_Name", resourceCulture);
            }
        }
        
        public static string Cannula {
            get {
                return ResourceManager.GetString("Cannula", resourceCulture);
            }
        }
        
        public static string CannulaFlow {
            get {
                return ResourceManager.GetString("CannulaFlow", resourceCulture);
            }
        }
        
        public static string CentralEEG {
            get {
                return ResourceManager.GetString("CentralEEG", resourceCulture);
            }
        }
        
        // One .resources holds no two names that differ only in case: this reads "CentralEEG".
        public static string CentralEeg {
            get {
                return ResourceManager.GetString("CentralEEG", resourceCulture);
            }
        }
        
        public static string ChestStrain {
            get {
                return ResourceManager.GetString("ChestStrain", resourceCulture);
            }
        }
        
        public static string Chin {
            get {
                return ResourceManager.GetString("Chin", resourceCulture);
            }
        }
        
        public static string ChinEKG {
            get {
                return ResourceManager.GetString("ChinEKG", resourceCulture);
            }
        }
        
        public static string ChinEMG {
            get {
                return ResourceManager.GetString("ChinEMG", resourceCulture);
            }
        }
        
        // One .resources holds no two names that differ only in case: this reads "ChinEKG".
        public static string ChinEkg {
            get {
                return ResourceManager.GetString("ChinEKG", resourceCulture);
            }
        }
        
        public static string CollectionKeyName {
            get {
                return ResourceManager.GetString("CollectionKeyName", resourceCulture);
            }
        }
        
        public static string CoreHourMeter {
            get {
                return ResourceManager.GetString("CoreHourMeter", resourceCulture);
            }
        }
        
        public static string Derived {
            get {
                return ResourceManager.GetString("Derived", resourceCulture);
            }
        }
        
        public static string DeviceProviderKey {
            get {
                return ResourceManager.GetString("DeviceProviderKey", resourceCulture);
            }
        }
        
        public static string E1 {
            get {
                return ResourceManager.GetString("E1", resourceCulture);
            }
        }
        
        public static string E1_Label {
            get {
                return ResourceManager.GetString("E1_Label", resourceCulture);
            }
        }
        
        public static string E1_M2 {
            get {
                return ResourceManager.GetString("E1_M2", resourceCulture);
            }
        }
        
        public static string E1_M2_Name {
            get {
                return ResourceManager.GetString("E1_M2_Name", resourceCulture);
            }
        }
        
        public static string E2 {
            get {
                return ResourceManager.GetString("E2", resourceCulture);
            }
        }
        
        public static string E2_Label {
            get {
                return ResourceManager.GetString("E2_Label", resourceCulture);
            }
        }
        
        public static string E2_M1 {
            get {
                return ResourceManager.GetString("E2_M1", resourceCulture);
            }
        }
        
        public static string E2_M1_Name {
            get {
                return ResourceManager.GetString("E2_M1_Name", resourceCulture);
            }
        }
        
        public static string ECG {
            get {
                return ResourceManager.GetString("ECG", resourceCulture);
            }
        }
        
        public static string EKG {
            get {
                return ResourceManager.GetString("EKG", resourceCulture);
            }
        }
        
        public static string EKG0 {
            get {
                return ResourceManager.GetString("EKG0", resourceCulture);
            }
        }
        
        public static string EKG1 {
            get {
                return ResourceManager.GetString("EKG1", resourceCulture);
            }
        }
        
        public static string EMG {
            get {
                return ResourceManager.GetString("EMG", resourceCulture);
            }
        }
        
        public static string EMG1 {
            get {
                return ResourceManager.GetString("EMG1", resourceCulture);
            }
        }
        
        public static string EMG2 {
            get {
                return ResourceManager.GetString("EMG2", resourceCulture);
            }
        }
        
        public static string EMG3 {
            get {
                return ResourceManager.GetString("EMG3", resourceCulture);
            }
        }
        
        public static string Effort {
            get {
                return ResourceManager.GetString("Effort", resourceCulture);
            }
        }
        
        public static string EightDaysAgo {
            get {
                return ResourceManager.GetString("EightDaysAgo", resourceCulture);
            }
        }
        
        public static string EkgPatch {
            get {
                return ResourceManager.GetString("EkgPatch", resourceCulture);
            }
        }
        
        public static string Electrocardiogram {
            get {
                return ResourceManager.GetString("Electrocardiogram", resourceCulture);
            }
        }
        
        public static string Electromyogram {
            get {
                return ResourceManager.GetString("Electromyogram", resourceCulture);
            }
        }
        
        public static string ElectromyogramOne {
            get {
                return ResourceManager.GetString("ElectromyogramOne", resourceCulture);
            }
        }
        
        public static string ElectromyogramThree {
            get {
                return ResourceManager.GetString("ElectromyogramThree", resourceCulture);
            }
        }
        
        public static string ElectromyogramTwo {
            get {
                return ResourceManager.GetString("ElectromyogramTwo", resourceCulture);
            }
        }
        
        public static string F3 {
            get {
                return ResourceManager.GetString("F3", resourceCulture);
            }
        }
        
        public static string F3_M2 {
            get {
                return ResourceManager.GetString("F3_M2", resourceCulture);
            }
        }
        
        public static string F3_M2_Name {
            get {
                return ResourceManager.GetString("F3_M2_Name", resourceCulture);
            }
        }
        
        public static string F4 {
            get {
                return ResourceManager.GetString("F4", resourceCulture);
            }
        }
        
        public static string F4_M1 {
            get {
                return ResourceManager.GetString("F4_M1", resourceCulture);
            }
        }
        
        public static string F4_M1_Name {
            get {
                return ResourceManager.GetString("F4_M1_Name", resourceCulture);
            }
        }
        
        public static string Failed_to_open_recording_ {
            get {
                return ResourceManager.GetString("Failed_to_open_recording_", resourceCulture);
            }
        }
        
        public static string Female {
            get {
                return ResourceManager.GetString("Female", resourceCulture);
            }
        }
        
        public static string FiveDaysAgo {
            get {
                return ResourceManager.GetString("FiveDaysAgo", resourceCulture);
            }
        }
        
        public static string Flow {
            get {
                return ResourceManager.GetString("Flow", resourceCulture);
            }
        }
        
        public static string FourDaysAgo {
            get {
                return ResourceManager.GetString("FourDaysAgo", resourceCulture);
            }
        }
        
        public static string Input_NumberFormatErrorMsg {
            get {
                return ResourceManager.GetString("Input_NumberFormatErrorMsg", resourceCulture);
            }
        }
        
        public static string Input_ValueOutOfRangeFmt_2 {
            get {
                return ResourceManager.GetString("Input_ValueOutOfRangeFmt_2", resourceCulture);
            }
        }
        
        public static string Label_Analog {
            get {
                return ResourceManager.GetString("Label_Analog", resourceCulture);
            }
        }
        
        public static string Label_Bluetooth {
            get {
                return ResourceManager.GetString("Label_Bluetooth", resourceCulture);
            }
        }
        
        public static string LightStrengthUnit {
            get {
                return ResourceManager.GetString("LightStrengthUnit", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceBackupFolder {
            get {
                return ResourceManager.GetString("LorvitorDeviceBackupFolder", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceDeviceInfoFile {
            get {
                return ResourceManager.GetString("LorvitorDeviceDeviceInfoFile", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceDotRec {
            get {
                return ResourceManager.GetString("LorvitorDeviceDotRec", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceDotReq {
            get {
                return ResourceManager.GetString("LorvitorDeviceDotReq", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceDotRes {
            get {
                return ResourceManager.GetString("LorvitorDeviceDotRes", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceDownloadFolder {
            get {
                return ResourceManager.GetString("LorvitorDeviceDownloadFolder", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceFileOnDeviceOnly {
            get {
                return ResourceManager.GetString("LorvitorDeviceFileOnDeviceOnly", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceIniFirwareVersionField {
            get {
                return ResourceManager.GetString("LorvitorDeviceIniFirwareVersionField", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceIniIsLicensedField {
            get {
                return ResourceManager.GetString("LorvitorDeviceIniIsLicensedField", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceIniLicensedValue {
            get {
                return ResourceManager.GetString("LorvitorDeviceIniLicensedValue", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceIniMetaSection {
            get {
                return ResourceManager.GetString("LorvitorDeviceIniMetaSection", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceIniNameField {
            get {
                return ResourceManager.GetString("LorvitorDeviceIniNameField", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceIniSerialField {
            get {
                return ResourceManager.GetString("LorvitorDeviceIniSerialField", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceIniSerialKey {
            get {
                return ResourceManager.GetString("LorvitorDeviceIniSerialKey", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceIniTagField {
            get {
                return ResourceManager.GetString("LorvitorDeviceIniTagField", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceIniVersionField {
            get {
                return ResourceManager.GetString("LorvitorDeviceIniVersionField", resourceCulture);
            }
        }
        
        public static string LorvitorDevicePatientInfo {
            get {
                return ResourceManager.GetString("LorvitorDevicePatientInfo", resourceCulture);
            }
        }
        
        public static string LorvitorDevicePatientInfoFolder {
            get {
                return ResourceManager.GetString("LorvitorDevicePatientInfoFolder", resourceCulture);
            }
        }
        
        public static string LorvitorDevicePlugin_ID {
            get {
                return ResourceManager.GetString("LorvitorDevicePlugin_ID", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceProviderID {
            get {
                return ResourceManager.GetString("LorvitorDeviceProviderID", resourceCulture);
            }
        }
        
        public static string LorvitorDeviceTemplateFile {
            get {
                return ResourceManager.GetString("LorvitorDeviceTemplateFile", resourceCulture);
            }
        }
        
        public static string Male {
            get {
                return ResourceManager.GetString("Male", resourceCulture);
            }
        }
        
        public static string MicroModelName {
            get {
                return ResourceManager.GetString("MicroModelName", resourceCulture);
            }
        }
        
        public static string Muscle_LowOnDiskStop {
            get {
                return ResourceManager.GetString("Muscle_LowOnDiskStop", resourceCulture);
            }
        }
        
        public static string Muscle_OnAbdomenOff {
            get {
                return ResourceManager.GetString("Muscle_OnAbdomenOff", resourceCulture);
            }
        }
        
        public static string Muscle_OnAutoStart {
            get {
                return ResourceManager.GetString("Muscle_OnAutoStart", resourceCulture);
            }
        }
        
        public static string Muscle_OnAutoStop {
            get {
                return ResourceManager.GetString("Muscle_OnAutoStop", resourceCulture);
            }
        }
        
        public static string Muscle_OnBatteryStop {
            get {
                return ResourceManager.GetString("Muscle_OnBatteryStop", resourceCulture);
            }
        }
        
        public static string Muscle_OnDeviceRestart {
            get {
                return ResourceManager.GetString("Muscle_OnDeviceRestart", resourceCulture);
            }
        }
        
        public static string Muscle_OnDisplayOff {
            get {
                return ResourceManager.GetString("Muscle_OnDisplayOff", resourceCulture);
            }
        }
        
        public static string Muscle_OnDisplayOn {
            get {
                return ResourceManager.GetString("Muscle_OnDisplayOn", resourceCulture);
            }
        }
        
        public static string Muscle_OnEtco2DeviceOff {
            get {
                return ResourceManager.GetString("Muscle_OnEtco2DeviceOff", resourceCulture);
            }
        }
        
        public static string Muscle_OnEtco2DeviceOn {
            get {
                return ResourceManager.GetString("Muscle_OnEtco2DeviceOn", resourceCulture);
            }
        }
        
        public static string Muscle_OnManualStart {
            get {
                return ResourceManager.GetString("Muscle_OnManualStart", resourceCulture);
            }
        }
        
        public static string Muscle_OnManualStop {
            get {
                return ResourceManager.GetString("Muscle_OnManualStop", resourceCulture);
            }
        }
        
        public static string Muscle_OnOximeterBatteryStatus {
            get {
                return ResourceManager.GetString("Muscle_OnOximeterBatteryStatus", resourceCulture);
            }
        }
        
        public static string Muscle_OnOximeterDeviceOff {
            get {
                return ResourceManager.GetString("Muscle_OnOximeterDeviceOff", resourceCulture);
            }
        }
        
        public static string Muscle_OnOximeterDeviceOn {
            get {
                return ResourceManager.GetString("Muscle_OnOximeterDeviceOn", resourceCulture);
            }
        }
        
        public static string Muscle_OnOximeterNotOnFinger {
            get {
                return ResourceManager.GetString("Muscle_OnOximeterNotOnFinger", resourceCulture);
            }
        }
        
        public static string Muscle_OnStart {
            get {
                return ResourceManager.GetString("Muscle_OnStart", resourceCulture);
            }
        }
        
        public static string Muscle_OnThoraxOff {
            get {
                return ResourceManager.GetString("Muscle_OnThoraxOff", resourceCulture);
            }
        }
        
        public static string Nasal {
            get {
                return ResourceManager.GetString("Nasal", resourceCulture);
            }
        }
        
        public static string NasalPress {
            get {
                return ResourceManager.GetString("NasalPress", resourceCulture);
            }
        }
        
        public static string NineDaysAgo {
            get {
                return ResourceManager.GetString("NineDaysAgo", resourceCulture);
            }
        }
        
        public static string O1 {
            get {
                return ResourceManager.GetString("O1", resourceCulture);
            }
        }
        
        public static string O1_M2 {
            get {
                return ResourceManager.GetString("O1_M2", resourceCulture);
            }
        }
        
        public static string O1_M2_Name {
            get {
                return ResourceManager.GetString("O1_M2_Name", resourceCulture);
            }
        }
        
        public static string O2 {
            get {
                return ResourceManager.GetString("O2", resourceCulture);
            }
        }
        
        public static string O2_M1 {
            get {
                return ResourceManager.GetString("O2_M1", resourceCulture);
            }
        }
        
        public static string O2_M1_Name {
            get {
                return ResourceManager.GetString("O2_M1_Name", resourceCulture);
            }
        }
        
        // One .resources holds no two names that differ only in case: this reads "PAP".
        public static string Pap {
            get {
                return ResourceManager.GetString("PAP", resourceCulture);
            }
        }
        
        public static string Patch {
            get {
                return ResourceManager.GetString("Patch", resourceCulture);
            }
        }
        
        public static string PercentageSign {
            get {
                return ResourceManager.GetString("PercentageSign", resourceCulture);
            }
        }
        
        public static string PropCategory {
            get {
                return ResourceManager.GetString("PropCategory", resourceCulture);
            }
        }
        
        public static string PropDeleted {
            get {
                return ResourceManager.GetString("PropDeleted", resourceCulture);
            }
        }
        
        public static string PropDescription {
            get {
                return ResourceManager.GetString("PropDescription", resourceCulture);
            }
        }
        
        public static string PropKey {
            get {
                return ResourceManager.GetString("PropKey", resourceCulture);
            }
        }
        
        public static string PropName {
            get {
                return ResourceManager.GetString("PropName", resourceCulture);
            }
        }
        
        public static string PropertyBagPin {
            get {
                return ResourceManager.GetString("PropertyBagPin", resourceCulture);
            }
        }
        
        public static string PulseRate {
            get {
                return ResourceManager.GetString("PulseRate", resourceCulture);
            }
        }
        
        public static string QuadeZoetupFile {
            get {
                return ResourceManager.GetString("QuadeZoetupFile", resourceCulture);
            }
        }
        
        public static string RecordingIsDone {
            get {
                return ResourceManager.GetString("RecordingIsDone", resourceCulture);
            }
        }
        
        public static string RecordingIsInvalid {
            get {
                return ResourceManager.GetString("RecordingIsInvalid", resourceCulture);
            }
        }
        
        public static string RecordingIsReviewed {
            get {
                return ResourceManager.GetString("RecordingIsReviewed", resourceCulture);
            }
        }
        
        public static string RecordingIsScored {
            get {
                return ResourceManager.GetString("RecordingIsScored", resourceCulture);
            }
        }
        
        public static string RecordingStatusFormat {
            get {
                return ResourceManager.GetString("RecordingStatusFormat", resourceCulture);
            }
        }
        
        public static string RecordingsHolders {
            get {
                return ResourceManager.GetString("RecordingsHolders", resourceCulture);
            }
        }
        
        public static string Report_GroupBySignalClassification {
            get {
                return ResourceManager.GetString("Report_GroupBySignalClassification", resourceCulture);
            }
        }
        
        public static string Report_GroupBySignalType {
            get {
                return ResourceManager.GetString("Report_GroupBySignalType", resourceCulture);
            }
        }
        
        public static string Report_TimeStartEndGroup {
            get {
                return ResourceManager.GetString("Report_TimeStartEndGroup", resourceCulture);
            }
        }
        
        public static string ResourceHolders {
            get {
                return ResourceManager.GetString("ResourceHolders", resourceCulture);
            }
        }
        
        public static string Sao2 {
            get {
                return ResourceManager.GetString("Sao2", resourceCulture);
            }
        }
        
        public static string Sao2Percentage {
            get {
                return ResourceManager.GetString("Sao2Percentage", resourceCulture);
            }
        }
        
        public static string ScoringGroupDoesNotExist {
            get {
                return ResourceManager.GetString("ScoringGroupDoesNotExist", resourceCulture);
            }
        }
        
        public static string ScoringGroupExists {
            get {
                return ResourceManager.GetString("ScoringGroupExists", resourceCulture);
            }
        }
        
        public static string SettingsHolders {
            get {
                return ResourceManager.GetString("SettingsHolders", resourceCulture);
            }
        }
        
        public static string SevenDaysAgo {
            get {
                return ResourceManager.GetString("SevenDaysAgo", resourceCulture);
            }
        }
        
        public static string SignalTypePrefix {
            get {
                return ResourceManager.GetString("SignalTypePrefix", resourceCulture);
            }
        }
        
        public static string SixDaysAgo {
            get {
                return ResourceManager.GetString("SixDaysAgo", resourceCulture);
            }
        }
        
        public static string Snore {
            get {
                return ResourceManager.GetString("Snore", resourceCulture);
            }
        }
        
        public static string TableRevisions {
            get {
                return ResourceManager.GetString("TableRevisions", resourceCulture);
            }
        }
        
        public static string TableScoringComments {
            get {
                return ResourceManager.GetString("TableScoringComments", resourceCulture);
            }
        }
        
        public static string Thor {
            get {
                return ResourceManager.GetString("Thor", resourceCulture);
            }
        }
        
        public static string ThoracicStrain {
            get {
                return ResourceManager.GetString("ThoracicStrain", resourceCulture);
            }
        }
        
        public static string ThreeDaysAgo {
            get {
                return ResourceManager.GetString("ThreeDaysAgo", resourceCulture);
            }
        }
        
        public static string Tib {
            get {
                return ResourceManager.GetString("Tib", resourceCulture);
            }
        }
        
        public static string TibialisElectromyogram {
            get {
                return ResourceManager.GetString("TibialisElectromyogram", resourceCulture);
            }
        }
        
        public static string Tibias {
            get {
                return ResourceManager.GetString("Tibias", resourceCulture);
            }
        }
        
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        public static string TwoDaysAgo {
            get {
                return ResourceManager.GetString("TwoDaysAgo", resourceCulture);
            }
        }
        
        public static string Unit_Percentage {
            get {
                return ResourceManager.GetString("Unit_Percentage", resourceCulture);
            }
        }
        
        public static string Wam {
            get {
                return ResourceManager.GetString("Wam", resourceCulture);
            }
        }
        
        public static string Wrist {
            get {
                return ResourceManager.GetString("Wrist", resourceCulture);
            }
        }
        
        public static string Yesterday {
            get {
                return ResourceManager.GetString("Yesterday", resourceCulture);
            }
        }
        
        public static string ZippedPackageFile {
            get {
                return ResourceManager.GetString("ZippedPackageFile", resourceCulture);
            }
        }
        
        public static string telmeTec {
            get {
                return ResourceManager.GetString("telmeTec", resourceCulture);
            }
        }
        
        public static string telmeTecURI {
            get {
                return ResourceManager.GetString("telmeTecURI", resourceCulture);
            }
        }
    }
}
