/*
 * An untyped settings holder, and a parameter read from common application settings.
 */
namespace Lorvitor.ComponentModel
{
    public interface ISettingsContainer
    {
        object Settings { get; set; }
    }

    public interface ISettingsParameter : IParameter
    {
        object GetValue(ICommonAppSettings appSettings);
        string GetValueAsString(ICommonAppSettings appSettings);
    }
}
