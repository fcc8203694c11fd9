/*
 * Contract that maps a string key to a page Type.
 */
using Microsoft.UI.Xaml.Controls;

namespace UploadMiniUi.Contracts.Services;

public interface IPageService
{
    Type GetPageType(string key);
}
