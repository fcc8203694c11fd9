// Written from its callers (the PLM settings page): the user's PLM tool settings kept in the application settings,
// one value per property under "PLMTool.<name>", or the tool's defaults.
using Lorvitor.ComponentModel;

internal static class PLMToolSettingsHandler
{
    /// <summary>
    /// Every stored key is this prefix plus the property name taken by nameof, so renaming a
    /// property changes its key and a value saved under the old name is no longer read.
    /// </summary>
    private const string Prefix = "PLMTool.";

    /// <summary>
    /// With defaults true or no settings store, the tool's defaults come back unread; otherwise
    /// each property is read over a copy taken from PLMToolSettings.Default.
    /// </summary>
    public static PLMToolSettings Load(IAppSettings settings, bool defaults)
    {
        var result = PLMToolSettings.Default;
        if (defaults || settings == null)
            return result;
        // Each getter is given the property's current default value as its fallback, so a key that
        // was never saved leaves that property at the tool's default.
        result.MinimumNumberOfLMs = settings.GetIntValue(Prefix + nameof(result.MinimumNumberOfLMs), result.MinimumNumberOfLMs);
        result.MinimumLMInterval = settings.GetDoubleValue(Prefix + nameof(result.MinimumLMInterval), result.MinimumLMInterval);
        result.MaximumLMInterval = settings.GetDoubleValue(Prefix + nameof(result.MaximumLMInterval), result.MaximumLMInterval);
        result.JoinIntoOnePLM = settings.GetBoolValue(Prefix + nameof(result.JoinIntoOnePLM), result.JoinIntoOnePLM);
        result.ExcludeWake = settings.GetBoolValue(Prefix + nameof(result.ExcludeWake), result.ExcludeWake);
        result.ExcludeMovement = settings.GetBoolValue(Prefix + nameof(result.ExcludeMovement), result.ExcludeMovement);
        result.ExcludeLMsCloseToRespEvents = settings.GetBoolValue(Prefix + nameof(result.ExcludeLMsCloseToRespEvents), result.ExcludeLMsCloseToRespEvents);
        result.MinimumInterMovementInterval = settings.GetDoubleValue(Prefix + nameof(result.MinimumInterMovementInterval), result.MinimumInterMovementInterval);
        result.IsAutomatic = settings.GetBoolValue(Prefix + nameof(result.IsAutomatic), result.IsAutomatic);
        return result;
    }

    /// <summary>
    /// Writes the same nine keys that Load reads, each with the same value kind (int, double or
    /// bool), so a saved value is found again on the next Load; settings is dereferenced directly
    /// here, unlike in Load, where null is allowed.
    /// </summary>
    public static void Save(IAppSettings settings, PLMToolSettings value)
    {
        settings.SetIntValue(Prefix + nameof(value.MinimumNumberOfLMs), value.MinimumNumberOfLMs);
        settings.SetDoubleValue(Prefix + nameof(value.MinimumLMInterval), value.MinimumLMInterval);
        settings.SetDoubleValue(Prefix + nameof(value.MaximumLMInterval), value.MaximumLMInterval);
        settings.SetBoolValue(Prefix + nameof(value.JoinIntoOnePLM), value.JoinIntoOnePLM);
        settings.SetBoolValue(Prefix + nameof(value.ExcludeWake), value.ExcludeWake);
        settings.SetBoolValue(Prefix + nameof(value.ExcludeMovement), value.ExcludeMovement);
        settings.SetBoolValue(Prefix + nameof(value.ExcludeLMsCloseToRespEvents), value.ExcludeLMsCloseToRespEvents);
        settings.SetDoubleValue(Prefix + nameof(value.MinimumInterMovementInterval), value.MinimumInterMovementInterval);
        settings.SetBoolValue(Prefix + nameof(value.IsAutomatic), value.IsAutomatic);
    }
}
