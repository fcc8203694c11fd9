/*
 * Steps of finishing a configuration, from None through Configuring to failure or success.
 */
namespace MiniUi.Core.Models.Enums;

public enum ConfigFinishStepEnum
{
    None,
    Configuring,
    ConfigurationFailed,
    ConfigurationSuccessful
}
