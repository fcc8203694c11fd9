// The strongly typed accessor of Lorvitor.Dalbevik.Auditing.Properties.AuditResources (no .resx or designer came with the part; written for the names
// the code asks for; the texts are in AuditResources.resx beside it).
namespace Lorvitor.Dalbevik.Auditing.Properties {
    /// <summary>The audit log: its file name, its table and insert SQL (values as the appender's parameters), its password.</summary>
    internal class AuditResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal AuditResources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Lorvitor.Dalbevik.Auditing.Properties.AuditResources", typeof(AuditResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AuditLogFileName => ResourceManager.GetString("AuditLogFileName", resourceCulture);

        internal static string CreateCommandText => ResourceManager.GetString("CreateCommandText", resourceCulture);

        internal static string InsertCommandText => ResourceManager.GetString("InsertCommandText", resourceCulture);

        internal static string DbWord => ResourceManager.GetString("DbWord", resourceCulture);
    }
}
