// Written from its callers: the older base's resource class BraneRix.ComponentModel.Resources.Resource came with no part;
// only the texts its callers ask for, from Resource.resx (each text its name), in the generated style.
namespace BraneRix.ComponentModel.Resources {

    public class Resource {

        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("BraneRix.ComponentModel.Resources.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string Log_Viewer { get { return ResourceManager.GetString("Log_Viewer", Culture); } }
        public static string Print_Error { get { return ResourceManager.GetString("Print_Error", Culture); } }
        public static string Application_Log_File_Print_String { get { return ResourceManager.GetString("Application_Log_File_Print_String", Culture); } }
        public static string AppName { get { return ResourceManager.GetString("AppName", Culture); } }
        public static string Approval_Statistics_Labels_Subject_txt { get { return ResourceManager.GetString("Approval_Statistics_Labels_Subject_txt", Culture); } }
    }
}
