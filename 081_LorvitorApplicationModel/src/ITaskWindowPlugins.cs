/*
 * Lists task window plugins and finds one by string id.
 */
namespace Lorvitor.ApplicationModel {
	public interface ITaskWindowPlugins {
		ITaskWindowPlugin[] Plugins { get; }

		ITaskWindowPlugin Find(string id);
	}
}
