// Written from its callers (no .resx or resource class came with the part): the program's own resources that
// the main window asks for, the icon "Dalbevik" (a blank placeholder icon, see Resources.resx).
namespace Lorvitor.Dalbevik.Properties
{
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager =>
			resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Lorvitor.Dalbevik.Properties.Resources", typeof(Resources).Assembly));

		internal static System.Drawing.Icon Dalbevik => (System.Drawing.Icon)ResourceManager.GetObject("Dalbevik");
	}
}
