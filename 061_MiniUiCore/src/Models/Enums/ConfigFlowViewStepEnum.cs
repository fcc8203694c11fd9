/*
 * Ordered views of the configuration flow, with None as the enum's default value.
 */
namespace MiniUi.Core.Models.Enums;

public enum ConfigFlowViewStepEnum
{
    None,
    ConnectDevice,
    Configure,
    Schedule,
    Finish
}
