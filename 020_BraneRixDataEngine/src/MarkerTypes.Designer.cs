namespace BraneRix.DataEngine {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MarkerTypes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MarkerTypes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BraneRix.DataEngine.MarkerTypes", typeof(MarkerTypes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string activitymovement {
            get {
                return ResourceManager.GetString("activitymovement", resourceCulture);
            }
        }
        
        public static string activitymovementShort {
            get {
                return ResourceManager.GetString("activitymovementShort", resourceCulture);
            }
        }
        
        public static string apnea {
            get {
                return ResourceManager.GetString("apnea", resourceCulture);
            }
        }
        
        public static string apneacentral {
            get {
                return ResourceManager.GetString("apneacentral", resourceCulture);
            }
        }
        
        public static string apneacentralShort {
            get {
                return ResourceManager.GetString("apneacentralShort", resourceCulture);
            }
        }
        
        public static string apneamixed {
            get {
                return ResourceManager.GetString("apneamixed", resourceCulture);
            }
        }
        
        public static string apneamixedShort {
            get {
                return ResourceManager.GetString("apneamixedShort", resourceCulture);
            }
        }
        
        public static string apneaobstructive {
            get {
                return ResourceManager.GetString("apneaobstructive", resourceCulture);
            }
        }
        
        public static string apneaobstructiveShort {
            get {
                return ResourceManager.GetString("apneaobstructiveShort", resourceCulture);
            }
        }
        
        public static string apneaShort {
            get {
                return ResourceManager.GetString("apneaShort", resourceCulture);
            }
        }
        
        public static string arousal {
            get {
                return ResourceManager.GetString("arousal", resourceCulture);
            }
        }
        
        public static string arousalbruxism {
            get {
                return ResourceManager.GetString("arousalbruxism", resourceCulture);
            }
        }
        
        public static string arousaldesaturation {
            get {
                return ResourceManager.GetString("arousaldesaturation", resourceCulture);
            }
        }
        
        public static string arousallimbmovement {
            get {
                return ResourceManager.GetString("arousallimbmovement", resourceCulture);
            }
        }
        
        public static string arousalplm {
            get {
                return ResourceManager.GetString("arousalplm", resourceCulture);
            }
        }
        
        public static string arousalrespiratory {
            get {
                return ResourceManager.GetString("arousalrespiratory", resourceCulture);
            }
        }
        
        public static string arousalsnore {
            get {
                return ResourceManager.GetString("arousalsnore", resourceCulture);
            }
        }
        
        public static string arousalspontaneous {
            get {
                return ResourceManager.GetString("arousalspontaneous", resourceCulture);
            }
        }
        
        public static string arousalspontaneousShort {
            get {
                return ResourceManager.GetString("arousalspontaneousShort", resourceCulture);
            }
        }
        
        public static string arrhythmiaasystole {
            get {
                return ResourceManager.GetString("arrhythmiaasystole", resourceCulture);
            }
        }
        
        public static string arrhythmiaatrialfibrillation {
            get {
                return ResourceManager.GetString("arrhythmiaatrialfibrillation", resourceCulture);
            }
        }
        
        public static string arrhythmiabradycardia {
            get {
                return ResourceManager.GetString("arrhythmiabradycardia", resourceCulture);
            }
        }
        
        public static string arrhythmiabradycardiaShort {
            get {
                return ResourceManager.GetString("arrhythmiabradycardiaShort", resourceCulture);
            }
        }
        
        public static string arrhythmianarrowcomplextachycardia {
            get {
                return ResourceManager.GetString("arrhythmianarrowcomplextachycardia", resourceCulture);
            }
        }
        
        public static string arrhythmiasinustachycardia {
            get {
                return ResourceManager.GetString("arrhythmiasinustachycardia", resourceCulture);
            }
        }
        
        public static string arrhythmiatachycardia {
            get {
                return ResourceManager.GetString("arrhythmiatachycardia", resourceCulture);
            }
        }
        
        public static string arrhythmiatachycardiaShort {
            get {
                return ResourceManager.GetString("arrhythmiatachycardiaShort", resourceCulture);
            }
        }
        
        public static string arrhythmiawidecomplextachycardia {
            get {
                return ResourceManager.GetString("arrhythmiawidecomplextachycardia", resourceCulture);
            }
        }
        
        public static string arrhythmiawidecomplextachycardiaShort {
            get {
                return ResourceManager.GetString("arrhythmiawidecomplextachycardiaShort", resourceCulture);
            }
        }
        
        public static string biocalibrationcount {
            get {
                return ResourceManager.GetString("biocalibrationcount", resourceCulture);
            }
        }
        
        public static string biocalibrationdeepbreath {
            get {
                return ResourceManager.GetString("biocalibrationdeepbreath", resourceCulture);
            }
        }
        
        public static string biocalibrationeyesblink {
            get {
                return ResourceManager.GetString("biocalibrationeyesblink", resourceCulture);
            }
        }
        
        public static string biocalibrationeyesclosed {
            get {
                return ResourceManager.GetString("biocalibrationeyesclosed", resourceCulture);
            }
        }
        
        public static string biocalibrationeyesopen {
            get {
                return ResourceManager.GetString("biocalibrationeyesopen", resourceCulture);
            }
        }
        
        public static string biocalibrationgrindteeth {
            get {
                return ResourceManager.GetString("biocalibrationgrindteeth", resourceCulture);
            }
        }
        
        public static string biocalibrationlefttoesdown {
            get {
                return ResourceManager.GetString("biocalibrationlefttoesdown", resourceCulture);
            }
        }
        
        public static string biocalibrationlooklrlr {
            get {
                return ResourceManager.GetString("biocalibrationlooklrlr", resourceCulture);
            }
        }
        
        public static string biocalibrationlookudud {
            get {
                return ResourceManager.GetString("biocalibrationlookudud", resourceCulture);
            }
        }
        
        public static string biocalibrationrighttoesdown {
            get {
                return ResourceManager.GetString("biocalibrationrighttoesdown", resourceCulture);
            }
        }
        
        public static string biocalibrationswallow {
            get {
                return ResourceManager.GetString("biocalibrationswallow", resourceCulture);
            }
        }
        
        public static string biocalibrationtongue {
            get {
                return ResourceManager.GetString("biocalibrationtongue", resourceCulture);
            }
        }
        
        public static string breathingcheynestokes {
            get {
                return ResourceManager.GetString("breathingcheynestokes", resourceCulture);
            }
        }
        
        public static string breathingeffort {
            get {
                return ResourceManager.GetString("breathingeffort", resourceCulture);
            }
        }
        
        public static string breathingnoeffort {
            get {
                return ResourceManager.GetString("breathingnoeffort", resourceCulture);
            }
        }
        
        public static string breathingparadoxical {
            get {
                return ResourceManager.GetString("breathingparadoxical", resourceCulture);
            }
        }
        
        public static string breathingparadoxicalShort {
            get {
                return ResourceManager.GetString("breathingparadoxicalShort", resourceCulture);
            }
        }
        
        public static string breathingperiodic {
            get {
                return ResourceManager.GetString("breathingperiodic", resourceCulture);
            }
        }
        
        public static string breathingperiodicShort {
            get {
                return ResourceManager.GetString("breathingperiodicShort", resourceCulture);
            }
        }
        
        public static string breathingrmi {
            get {
                return ResourceManager.GetString("breathingrmi", resourceCulture);
            }
        }
        
        public static string breathlimitation {
            get {
                return ResourceManager.GetString("breathlimitation", resourceCulture);
            }
        }
        
        public static string breathlimitationShort {
            get {
                return ResourceManager.GetString("breathlimitationShort", resourceCulture);
            }
        }
        
        public static string breathnormal {
            get {
                return ResourceManager.GetString("breathnormal", resourceCulture);
            }
        }
        
        public static string bruxismmixed {
            get {
                return ResourceManager.GetString("bruxismmixed", resourceCulture);
            }
        }
        
        public static string bruxismmixedShort {
            get {
                return ResourceManager.GetString("bruxismmixedShort", resourceCulture);
            }
        }
        
        public static string bruxismphasic {
            get {
                return ResourceManager.GetString("bruxismphasic", resourceCulture);
            }
        }
        
        public static string bruxismphasicShort {
            get {
                return ResourceManager.GetString("bruxismphasicShort", resourceCulture);
            }
        }
        
        public static string bruxismtonic {
            get {
                return ResourceManager.GetString("bruxismtonic", resourceCulture);
            }
        }
        
        public static string bruxismtonicShort {
            get {
                return ResourceManager.GetString("bruxismtonicShort", resourceCulture);
            }
        }
        
        public static string burstbruxism {
            get {
                return ResourceManager.GetString("burstbruxism", resourceCulture);
            }
        }
        
        public static string capa1 {
            get {
                return ResourceManager.GetString("capa1", resourceCulture);
            }
        }
        
        public static string capa2 {
            get {
                return ResourceManager.GetString("capa2", resourceCulture);
            }
        }
        
        public static string capa3 {
            get {
                return ResourceManager.GetString("capa3", resourceCulture);
            }
        }
        
        public static string ClassActivity {
            get {
                return ResourceManager.GetString("ClassActivity", resourceCulture);
            }
        }
        
        public static string ClassApnea {
            get {
                return ResourceManager.GetString("ClassApnea", resourceCulture);
            }
        }
        
        public static string ClassArousal {
            get {
                return ResourceManager.GetString("ClassArousal", resourceCulture);
            }
        }
        
        public static string ClassArrhythmia {
            get {
                return ResourceManager.GetString("ClassArrhythmia", resourceCulture);
            }
        }
        
        public static string ClassBioCalibration {
            get {
                return ResourceManager.GetString("ClassBioCalibration", resourceCulture);
            }
        }
        
        public static string ClassBreath {
            get {
                return ResourceManager.GetString("ClassBreath", resourceCulture);
            }
        }
        
        public static string ClassBreathing {
            get {
                return ResourceManager.GetString("ClassBreathing", resourceCulture);
            }
        }
        
        public static string ClassBruxism {
            get {
                return ResourceManager.GetString("ClassBruxism", resourceCulture);
            }
        }
        
        public static string ClassBurst {
            get {
                return ResourceManager.GetString("ClassBurst", resourceCulture);
            }
        }
        
        public static string ClassCAP {
            get {
                return ResourceManager.GetString("ClassCAP", resourceCulture);
            }
        }
        
        public static string ClassCPAP {
            get {
                return ResourceManager.GetString("ClassCPAP", resourceCulture);
            }
        }
        
        public static string ClassDevice {
            get {
                return ResourceManager.GetString("ClassDevice", resourceCulture);
            }
        }
        
        public static string ClassEyeMovement {
            get {
                return ResourceManager.GetString("ClassEyeMovement", resourceCulture);
            }
        }
        
        public static string ClassFlowgenerator {
            get {
                return ResourceManager.GetString("ClassFlowgenerator", resourceCulture);
            }
        }
        
        public static string ClassHypopnea {
            get {
                return ResourceManager.GetString("ClassHypopnea", resourceCulture);
            }
        }
        
        public static string ClassLights {
            get {
                return ResourceManager.GetString("ClassLights", resourceCulture);
            }
        }
        
        public static string ClassLimbMovement {
            get {
                return ResourceManager.GetString("ClassLimbMovement", resourceCulture);
            }
        }
        
        public static string ClassOxygen {
            get {
                return ResourceManager.GetString("ClassOxygen", resourceCulture);
            }
        }
        
        public static string ClassOxygenation {
            get {
                return ResourceManager.GetString("ClassOxygenation", resourceCulture);
            }
        }
        
        public static string ClassOxygenSaturation {
            get {
                return ResourceManager.GetString("ClassOxygenSaturation", resourceCulture);
            }
        }
        
        public static string ClassPeriod {
            get {
                return ResourceManager.GetString("ClassPeriod", resourceCulture);
            }
        }
        
        public static string ClassPLM {
            get {
                return ResourceManager.GetString("ClassPLM", resourceCulture);
            }
        }
        
        public static string ClassPosition {
            get {
                return ResourceManager.GetString("ClassPosition", resourceCulture);
            }
        }
        
        public static string ClassPTT {
            get {
                return ResourceManager.GetString("ClassPTT", resourceCulture);
            }
        }
        
        public static string ClassPulseWave {
            get {
                return ResourceManager.GetString("ClassPulseWave", resourceCulture);
            }
        }
        
        public static string ClassRERA {
            get {
                return ResourceManager.GetString("ClassRERA", resourceCulture);
            }
        }
        
        public static string ClassSignal {
            get {
                return ResourceManager.GetString("ClassSignal", resourceCulture);
            }
        }
        
        public static string ClassSleep {
            get {
                return ResourceManager.GetString("ClassSleep", resourceCulture);
            }
        }
        
        public static string ClassSnore {
            get {
                return ResourceManager.GetString("ClassSnore", resourceCulture);
            }
        }
        
        public static string ClassSnoreBreath {
            get {
                return ResourceManager.GetString("ClassSnoreBreath", resourceCulture);
            }
        }
        
        public static string ClassSounds {
            get {
                return ResourceManager.GetString("ClassSounds", resourceCulture);
            }
        }
        
        public static string ClassSpindle {
            get {
                return ResourceManager.GetString("ClassSpindle", resourceCulture);
            }
        }
        
        public static string ClassState {
            get {
                return ResourceManager.GetString("ClassState", resourceCulture);
            }
        }
        
        public static string ClassTechnician {
            get {
                return ResourceManager.GetString("ClassTechnician", resourceCulture);
            }
        }
        
        public static string ClassVentilation {
            get {
                return ResourceManager.GetString("ClassVentilation", resourceCulture);
            }
        }
        
        public static string deviceerror {
            get {
                return ResourceManager.GetString("deviceerror", resourceCulture);
            }
        }
        
        public static string deviceinfo {
            get {
                return ResourceManager.GetString("deviceinfo", resourceCulture);
            }
        }
        
        public static string devicenotification {
            get {
                return ResourceManager.GetString("devicenotification", resourceCulture);
            }
        }
        
        public static string devicesettings {
            get {
                return ResourceManager.GetString("devicesettings", resourceCulture);
            }
        }
        
        public static string devicewarning {
            get {
                return ResourceManager.GetString("devicewarning", resourceCulture);
            }
        }
        
        public static string eyemovementrapid {
            get {
                return ResourceManager.GetString("eyemovementrapid", resourceCulture);
            }
        }
        
        public static string eyemovementslow {
            get {
                return ResourceManager.GetString("eyemovementslow", resourceCulture);
            }
        }
        
        public static string flowgeneratorapneaclosed {
            get {
                return ResourceManager.GetString("flowgeneratorapneaclosed", resourceCulture);
            }
        }
        
        public static string flowgeneratorapneaopen {
            get {
                return ResourceManager.GetString("flowgeneratorapneaopen", resourceCulture);
            }
        }
        
        public static string flowgeneratorapneaunknown {
            get {
                return ResourceManager.GetString("flowgeneratorapneaunknown", resourceCulture);
            }
        }
        
        public static string flowgeneratorcpap {
            get {
                return ResourceManager.GetString("flowgeneratorcpap", resourceCulture);
            }
        }
        
        public static string flowgeneratorhypopnea {
            get {
                return ResourceManager.GetString("flowgeneratorhypopnea", resourceCulture);
            }
        }
        
        public static string flowgeneratornone {
            get {
                return ResourceManager.GetString("flowgeneratornone", resourceCulture);
            }
        }
        
        public static string flowgeneratornpap {
            get {
                return ResourceManager.GetString("flowgeneratornpap", resourceCulture);
            }
        }
        
        public static string flowgeneratorsettings {
            get {
                return ResourceManager.GetString("flowgeneratorsettings", resourceCulture);
            }
        }
        
        public static string flowgeneratorvpap {
            get {
                return ResourceManager.GetString("flowgeneratorvpap", resourceCulture);
            }
        }
        
        public static string GroupBruxism {
            get {
                return ResourceManager.GetString("GroupBruxism", resourceCulture);
            }
        }
        
        public static string GroupCAP {
            get {
                return ResourceManager.GetString("GroupCAP", resourceCulture);
            }
        }
        
        public static string GroupRespiratory {
            get {
                return ResourceManager.GetString("GroupRespiratory", resourceCulture);
            }
        }
        
        public static string GroupSleep {
            get {
                return ResourceManager.GetString("GroupSleep", resourceCulture);
            }
        }
        
        public static string hypopnea {
            get {
                return ResourceManager.GetString("hypopnea", resourceCulture);
            }
        }
        
        public static string hypopneacentral {
            get {
                return ResourceManager.GetString("hypopneacentral", resourceCulture);
            }
        }
        
        public static string hypopneacentralShort {
            get {
                return ResourceManager.GetString("hypopneacentralShort", resourceCulture);
            }
        }
        
        public static string hypopneaobstructive {
            get {
                return ResourceManager.GetString("hypopneaobstructive", resourceCulture);
            }
        }
        
        public static string hypopneaobstructiveShort {
            get {
                return ResourceManager.GetString("hypopneaobstructiveShort", resourceCulture);
            }
        }
        
        public static string lightsoff {
            get {
                return ResourceManager.GetString("lightsoff", resourceCulture);
            }
        }
        
        public static string lightsoffShort {
            get {
                return ResourceManager.GetString("lightsoffShort", resourceCulture);
            }
        }
        
        public static string lightson {
            get {
                return ResourceManager.GetString("lightson", resourceCulture);
            }
        }
        
        public static string lightsonShort {
            get {
                return ResourceManager.GetString("lightsonShort", resourceCulture);
            }
        }
        
        public static string limbmovementperiodic {
            get {
                return ResourceManager.GetString("limbmovementperiodic", resourceCulture);
            }
        }
        
        public static string limbmovementtwitch {
            get {
                return ResourceManager.GetString("limbmovementtwitch", resourceCulture);
            }
        }
        
        public static string oxygenationrise {
            get {
                return ResourceManager.GetString("oxygenationrise", resourceCulture);
            }
        }
        
        public static string oxygeno2 {
            get {
                return ResourceManager.GetString("oxygeno2", resourceCulture);
            }
        }
        
        public static string oxygensaturationdrop {
            get {
                return ResourceManager.GetString("oxygensaturationdrop", resourceCulture);
            }
        }
        
        public static string periodanalysisstart {
            get {
                return ResourceManager.GetString("periodanalysisstart", resourceCulture);
            }
        }
        
        public static string periodanalysisstop {
            get {
                return ResourceManager.GetString("periodanalysisstop", resourceCulture);
            }
        }
        
        public static string periodlightsoff {
            get {
                return ResourceManager.GetString("periodlightsoff", resourceCulture);
            }
        }
        
        public static string periodlightsoffShort {
            get {
                return ResourceManager.GetString("periodlightsoffShort", resourceCulture);
            }
        }
        
        public static string periodlightson {
            get {
                return ResourceManager.GetString("periodlightson", resourceCulture);
            }
        }
        
        public static string periodlightsonShort {
            get {
                return ResourceManager.GetString("periodlightsonShort", resourceCulture);
            }
        }
        
        public static string periodnapstart {
            get {
                return ResourceManager.GetString("periodnapstart", resourceCulture);
            }
        }
        
        public static string periodnapstop {
            get {
                return ResourceManager.GetString("periodnapstop", resourceCulture);
            }
        }
        
        public static string periodpapoptimalstart {
            get {
                return ResourceManager.GetString("periodpapoptimalstart", resourceCulture);
            }
        }
        
        public static string periodpapoptimalstop {
            get {
                return ResourceManager.GetString("periodpapoptimalstop", resourceCulture);
            }
        }
        
        public static string periodpaptitrationstart {
            get {
                return ResourceManager.GetString("periodpaptitrationstart", resourceCulture);
            }
        }
        
        public static string periodpaptitrationstop {
            get {
                return ResourceManager.GetString("periodpaptitrationstop", resourceCulture);
            }
        }
        
        public static string periodprepapstart {
            get {
                return ResourceManager.GetString("periodprepapstart", resourceCulture);
            }
        }
        
        public static string periodprepapstop {
            get {
                return ResourceManager.GetString("periodprepapstop", resourceCulture);
            }
        }
        
        public static string periodroomairstart {
            get {
                return ResourceManager.GetString("periodroomairstart", resourceCulture);
            }
        }
        
        public static string periodroomairstop {
            get {
                return ResourceManager.GetString("periodroomairstop", resourceCulture);
            }
        }
        
        public static string plm {
            get {
                return ResourceManager.GetString("plm", resourceCulture);
            }
        }
        
        public static string positionleft {
            get {
                return ResourceManager.GetString("positionleft", resourceCulture);
            }
        }
        
        public static string positionleftShort {
            get {
                return ResourceManager.GetString("positionleftShort", resourceCulture);
            }
        }
        
        public static string positionprone {
            get {
                return ResourceManager.GetString("positionprone", resourceCulture);
            }
        }
        
        public static string positionproneShort {
            get {
                return ResourceManager.GetString("positionproneShort", resourceCulture);
            }
        }
        
        public static string positionright {
            get {
                return ResourceManager.GetString("positionright", resourceCulture);
            }
        }
        
        public static string positionrightShort {
            get {
                return ResourceManager.GetString("positionrightShort", resourceCulture);
            }
        }
        
        public static string positionsupine {
            get {
                return ResourceManager.GetString("positionsupine", resourceCulture);
            }
        }
        
        public static string positionsupineShort {
            get {
                return ResourceManager.GetString("positionsupineShort", resourceCulture);
            }
        }
        
        public static string positionunknown {
            get {
                return ResourceManager.GetString("positionunknown", resourceCulture);
            }
        }
        
        public static string positionunknownShort {
            get {
                return ResourceManager.GetString("positionunknownShort", resourceCulture);
            }
        }
        
        public static string positionupright {
            get {
                return ResourceManager.GetString("positionupright", resourceCulture);
            }
        }
        
        public static string positionuprightShort {
            get {
                return ResourceManager.GetString("positionuprightShort", resourceCulture);
            }
        }
        
        public static string pttdrop {
            get {
                return ResourceManager.GetString("pttdrop", resourceCulture);
            }
        }
        
        public static string pulsewavedrop {
            get {
                return ResourceManager.GetString("pulsewavedrop", resourceCulture);
            }
        }
        
        public static string pulsewavedropShort {
            get {
                return ResourceManager.GetString("pulsewavedropShort", resourceCulture);
            }
        }
        
        public static string rera {
            get {
                return ResourceManager.GetString("rera", resourceCulture);
            }
        }
        
        public static string rerasuspected {
            get {
                return ResourceManager.GetString("rerasuspected", resourceCulture);
            }
        }
        
        public static string signalartifact {
            get {
                return ResourceManager.GetString("signalartifact", resourceCulture);
            }
        }
        
        public static string signalbaseline {
            get {
                return ResourceManager.GetString("signalbaseline", resourceCulture);
            }
        }
        
        public static string signalbutton {
            get {
                return ResourceManager.GetString("signalbutton", resourceCulture);
            }
        }
        
        public static string signalimpedance {
            get {
                return ResourceManager.GetString("signalimpedance", resourceCulture);
            }
        }
        
        public static string signalinvalid {
            get {
                return ResourceManager.GetString("signalinvalid", resourceCulture);
            }
        }
        
        public static string signalinvalidShort {
            get {
                return ResourceManager.GetString("signalinvalidShort", resourceCulture);
            }
        }
        
        public static string signallowquality {
            get {
                return ResourceManager.GetString("signallowquality", resourceCulture);
            }
        }
        
        public static string sleepn1 {
            get {
                return ResourceManager.GetString("sleepn1", resourceCulture);
            }
        }
        
        public static string sleepn1Short {
            get {
                return ResourceManager.GetString("sleepn1Short", resourceCulture);
            }
        }
        
        public static string sleepn2 {
            get {
                return ResourceManager.GetString("sleepn2", resourceCulture);
            }
        }
        
        public static string sleepn2Short {
            get {
                return ResourceManager.GetString("sleepn2Short", resourceCulture);
            }
        }
        
        public static string sleepn3 {
            get {
                return ResourceManager.GetString("sleepn3", resourceCulture);
            }
        }
        
        public static string sleepn3Short {
            get {
                return ResourceManager.GetString("sleepn3Short", resourceCulture);
            }
        }
        
        public static string sleeprem {
            get {
                return ResourceManager.GetString("sleeprem", resourceCulture);
            }
        }
        
        public static string sleepremShort {
            get {
                return ResourceManager.GetString("sleepremShort", resourceCulture);
            }
        }
        
        public static string sleepwake {
            get {
                return ResourceManager.GetString("sleepwake", resourceCulture);
            }
        }
        
        public static string sleepwakeShort {
            get {
                return ResourceManager.GetString("sleepwakeShort", resourceCulture);
            }
        }
        
        public static string snorebreath {
            get {
                return ResourceManager.GetString("snorebreath", resourceCulture);
            }
        }
        
        public static string snoretrain {
            get {
                return ResourceManager.GetString("snoretrain", resourceCulture);
            }
        }
        
        public static string snoretrainShort {
            get {
                return ResourceManager.GetString("snoretrainShort", resourceCulture);
            }
        }
        
        public static string soundsteethgrinding {
            get {
                return ResourceManager.GetString("soundsteethgrinding", resourceCulture);
            }
        }
        
        public static string soundsteethgrindingShort {
            get {
                return ResourceManager.GetString("soundsteethgrindingShort", resourceCulture);
            }
        }
        
        public static string spindle {
            get {
                return ResourceManager.GetString("spindle", resourceCulture);
            }
        }
        
        public static string spindleShort {
            get {
                return ResourceManager.GetString("spindleShort", resourceCulture);
            }
        }
        
        public static string spindlesynchronous {
            get {
                return ResourceManager.GetString("spindlesynchronous", resourceCulture);
            }
        }
        
        public static string spindlesynchronousShort {
            get {
                return ResourceManager.GetString("spindlesynchronousShort", resourceCulture);
            }
        }
        
        public static string statewake {
            get {
                return ResourceManager.GetString("statewake", resourceCulture);
            }
        }
        
        public static string statewakeShort {
            get {
                return ResourceManager.GetString("statewakeShort", resourceCulture);
            }
        }
        
        public static string technicianintoroom {
            get {
                return ResourceManager.GetString("technicianintoroom", resourceCulture);
            }
        }
        
        public static string techniciannote {
            get {
                return ResourceManager.GetString("techniciannote", resourceCulture);
            }
        }
        
        public static string technicianoutofroom {
            get {
                return ResourceManager.GetString("technicianoutofroom", resourceCulture);
            }
        }
        
        public static string techniciantroubleshoot {
            get {
                return ResourceManager.GetString("techniciantroubleshoot", resourceCulture);
            }
        }
        
        public static string ventilationhypoventilation {
            get {
                return ResourceManager.GetString("ventilationhypoventilation", resourceCulture);
            }
        }
        
        public static string ventilationhypoventilationShort {
            get {
                return ResourceManager.GetString("ventilationhypoventilationShort", resourceCulture);
            }
        }
    }
}
