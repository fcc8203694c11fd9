/*
 * Add-in contract: Register receives the application instance to hook into.
 */
namespace Lorvitor.ApplicationModel
{
	public interface IAppAddin
	{
		void Register(IApplication application);
	}
}
