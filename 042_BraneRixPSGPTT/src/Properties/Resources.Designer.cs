namespace BraneRix.PSGPTT.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BraneRix.PSGPTT.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CategoryPTT {
            get {
                return ResourceManager.GetString("CategoryPTT", resourceCulture);
            }
        }
        
        internal static string CreatePTTSignal {
            get {
                return ResourceManager.GetString("CreatePTTSignal", resourceCulture);
            }
        }
        
        internal static string Drop {
            get {
                return ResourceManager.GetString("Drop", resourceCulture);
            }
        }
        
        internal static string HzLabel {
            get {
                return ResourceManager.GetString("HzLabel", resourceCulture);
            }
        }
        
        internal static string InvalidNumber {
            get {
                return ResourceManager.GetString("InvalidNumber", resourceCulture);
            }
        }
        
        internal static string InvalidValue {
            get {
                return ResourceManager.GetString("InvalidValue", resourceCulture);
            }
        }
        
        internal static string LocatesArousals {
            get {
                return ResourceManager.GetString("LocatesArousals", resourceCulture);
            }
        }
        
        internal static string PTTAnalysisDescription {
            get {
                return ResourceManager.GetString("PTTAnalysisDescription", resourceCulture);
            }
        }
        
        internal static string PTTDrops {
            get {
                return ResourceManager.GetString("PTTDrops", resourceCulture);
            }
        }
        
        internal static string PTTLabel {
            get {
                return ResourceManager.GetString("PTTLabel", resourceCulture);
            }
        }
        
        internal static string PTTOverview {
            get {
                return ResourceManager.GetString("PTTOverview", resourceCulture);
            }
        }
        
        internal static string PulseOximetryCategory {
            get {
                return ResourceManager.GetString("PulseOximetryCategory", resourceCulture);
            }
        }
        
        internal static string RestoreDefaults {
            get {
                return ResourceManager.GetString("RestoreDefaults", resourceCulture);
            }
        }
        
        internal static string RestoreDefaultValues {
            get {
                return ResourceManager.GetString("RestoreDefaultValues", resourceCulture);
            }
        }
        
        internal static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }
        
        internal static string ValidRangeIs01000Seconds {
            get {
                return ResourceManager.GetString("ValidRangeIs01000Seconds", resourceCulture);
            }
        }
        
        internal static string ValuePercentageRange {
            get {
                return ResourceManager.GetString("ValuePercentageRange", resourceCulture);
            }
        }
        
        internal static string ValueRange {
            get {
                return ResourceManager.GetString("ValueRange", resourceCulture);
            }
        }
        
        internal static string ValueShouldBeGreaterThen0MsAndLessThan1Ms {
            get {
                return ResourceManager.GetString("ValueShouldBeGreaterThen0MsAndLessThan1Ms", resourceCulture);
            }
        }
    }
}
