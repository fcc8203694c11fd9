using System.Drawing;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using ExtensionMethods = Lorvitor.ComponentModel.SettingsPropertiesExtensions;
using Image = System.Drawing.Image;

namespace Lorvitor.DataManagementFW.EventTypes
{
    /// <summary>
    /// Provides utility methods for event types.
    /// </summary>
    public static class EventUtilities
    {
        /// <summary>
        /// Creates an instance of <see cref="IEventType"/> with custom position.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="label"></param>
        /// <param name="accentedColor"></param>
        /// <returns>
        /// The value.
        /// </returns>
        public static IEventType CreatePositionType(string name, string label, Color accentedColor)
        {
            // The instance is built fresh each call and not added to any EventTypes collection.
            var properties = new SettingsProperties("eventTypes", Constants.Settings.UserName);
            properties.Name = name;

            // GroupName is the name while Name is the label, so grouping and display text can
            // differ.
            ExtensionMethods.SetValue(properties, "GroupName", name);
            ExtensionMethods.SetValue(properties, "Name", label);
            ExtensionMethods.SetValue(properties, "IsPositioned", true);
            // The colour is stored as an HTML colour string, the same form the defaults in
            // EventTypes use.
            ExtensionMethods.SetValue(properties, "AccentedColor"
                , System.Drawing.ColorTranslator.ToHtml(accentedColor));

            // A null event class is passed, as for the default entries that EventTypes creates.
            return new EventType(properties, null);
        }

        /// <summary>
        /// Gets the event icon for event types.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static Image GetEventIcon(int index)
        {
            // This always returns null, whatever the index.
            return null;
        }
    }
}
