/*
 * App add-in that can also be unregistered, asynchronously through a returned Task.
 */
using System.Threading.Tasks;

namespace Lorvitor.ApplicationModel
{
    public interface IUnregisterableAppAddin : IAppAddin
    {
        Task Unregister();
    }
}
