using System;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// A settings page that can say whether its current input is valid. SettingsDialog and
    /// SettingsDialogVertical enable OK only while every such page is valid, and re-check when a
    /// page raises ValidateStatusChanged.
    /// </summary>
    public interface IValidatingControl
    {
        bool IsValid { get; }

        event EventHandler ValidateStatusChanged;
    }
}
