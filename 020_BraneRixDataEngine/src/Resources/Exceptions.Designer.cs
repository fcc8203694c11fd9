namespace BraneRix.DataEngine.Resources {
    /// <summary>
    ///   Ett strängtypat resurssträngobjekt för att slå upp lokaliserade strängar osv.
    /// </summary>
    // Denna klass har genererats automatiskt av StronglyTypedResourceBuilder
    // med hjälp av ett verktyg som exempelvis ResGen eller Visual Studio.
    // För att lägga till eller ta bort en Member redigerar du .ResX-filen och kör sedan ResGen
    // igen (med /str som kommandoradsväxel) eller skapar projektet i Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Exceptions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Exceptions() {
        }
        
        /// <summary>
        ///   Returnerar den cachelagrade ResourceManager-instansen som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BraneRix.DataEngine.Resources.Exceptions", typeof(Exceptions).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätter den aktuella trådens CurrentUICulture-egenskap för alla
        ///   resursuppslagningar med hjälp av den här klassen..
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Alias category {0} already exists in database..
        /// </summary>
        public static string AliasingCategoryAlreadyExists {
            get {
                return ResourceManager.GetString("AliasingCategoryAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Epoch size must be greater than 0 seconds..
        /// </summary>
        public static string EpochSizeGreaterThanZero {
            get {
                return ResourceManager.GetString("EpochSizeGreaterThanZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Number of input signal sources does not match the number of input signals to process.
        /// </summary>
        public static string NumberOfInputSignalSources {
            get {
                return ResourceManager.GetString("NumberOfInputSignalSources", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Reference must have a valid signal type..
        /// </summary>
        public static string RereferenceReference {
            get {
                return ResourceManager.GetString("RereferenceReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Signal types must be defined and one per output signal..
        /// </summary>
        public static string RereferenceSignalTypes {
            get {
                return ResourceManager.GetString("RereferenceSignalTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Session is null..
        /// </summary>
        public static string SessionIsNull {
            get {
                return ResourceManager.GetString("SessionIsNull", resourceCulture);
            }
        }
    }
}
