/*
 * App notification contract: initialize, show a payload with bool result, parse arguments into
 * name-value pairs, unregister.
 */
using System.Collections.Specialized;

namespace ConfigMiniUi.Contracts.Services;

public interface IAppNotificationService
{
    void Initialize();

    bool Show(string payload);

    NameValueCollection ParseArguments(string arguments);

    void Unregister();
}
