/*
 * Implements IResourceLoader by reading localized strings from the shared WinUI3Localizer
 * instance.
 */
using MiniUi.Core.Contracts.Abstractions;
using WinUI3Localizer;

namespace SharedUi.Contracts.Abstractions;

public class LocalizationAbstraction : IResourceLoader
{
    public string GetString(string resourceId)
    {
        return Localizer.Get().GetLocalizedString(resourceId);
    }
}
