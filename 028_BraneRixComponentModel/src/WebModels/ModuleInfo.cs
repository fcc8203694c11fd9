/*
 * Plain data holder naming a module and the versions listed for it.
 */
namespace BraneRix.ComponentModel.WebModels
{
	public class ModuleInfo
	{
		public string Name { get; set; }

		public string[] Versions { get; set; }
	}
}
