namespace BraneRix.UI.Core {
    using System.Reflection;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class SheetTemplates {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal SheetTemplates() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BraneRix.UI.Core.SheetTemplates", typeof(SheetTemplates).Assembly);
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
        
        internal static string Name858dc74dce9b455096746425492cde61 {
            get {
                return ResourceManager.GetString("Name858dc74dce9b455096746425492cde61", resourceCulture);
            }
        }
        
        internal static string Namea6fab74053844fbe81b7833a7fd04bd0 {
            get {
                return ResourceManager.GetString("Namea6fab74053844fbe81b7833a7fd04bd0", resourceCulture);
            }
        }
        
        internal static string Name9d24792af4734cd0b1236afce063d756 {
            get {
                return ResourceManager.GetString("Name9d24792af4734cd0b1236afce063d756", resourceCulture);
            }
        }
        
        internal static string Name44dfb2f868624494b1fdba9f8ce841d9 {
            get {
                return ResourceManager.GetString("Name44dfb2f868624494b1fdba9f8ce841d9", resourceCulture);
            }
        }
        
        internal static string Nameaf79db64e8ea41cba93a83f54194f4b9 {
            get {
                return ResourceManager.GetString("Nameaf79db64e8ea41cba93a83f54194f4b9", resourceCulture);
            }
        }
    }
}
