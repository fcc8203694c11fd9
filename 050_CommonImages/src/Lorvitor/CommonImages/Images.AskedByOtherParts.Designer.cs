// The images that other parts ask of Images and the part lacked, in the generated style
// of Images.Designer.cs; each is the blank placeholder in Images.resx.
namespace Lorvitor.CommonImages {
    
    public partial class Images {
        
        public static System.Drawing.Bitmap Gauge_Solid_24 {
            get {
                object obj = ResourceManager.GetObject("Gauge_Solid_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap icon_leak_pressure_24 {
            get {
                object obj = ResourceManager.GetObject("icon_leak_pressure_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap icon_oxygen_o2 {
            get {
                object obj = ResourceManager.GetObject("icon_oxygen_o2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap icon_set_pressure_18_24 {
            get {
                object obj = ResourceManager.GetObject("icon_set_pressure_18_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
