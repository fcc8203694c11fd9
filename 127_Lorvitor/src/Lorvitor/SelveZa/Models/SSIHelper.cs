/*
 * Validates the SSI command-line switches on the context's settings and, when they are valid,
 * writes the result into the shared static Constants.Settings that any other reader then sees.
 * Returns true when there is nothing to do or the overrides were applied, and false after writing
 * a 638 error for any invalid combination. The rules are checked in a fixed order: both switches
 * together, duration with disable, disable alone, enable without duration, duration without
 * enable, and finally the duration value.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;

namespace Lorvitor.SelveZa.Models
{
    public static class SSIHelper
    {
        public static bool ApplyOverrides(ILorvitorCommandContext context)
        {
            if (!context.Settings.EnableSsi &&
                !context.Settings.DisableSsi &&
                String.IsNullOrWhiteSpace(context.Settings.SsiDuration))
            {
                // With no switch and no duration, the shared settings are left exactly as they
                // were.
                return true;
            }

            if (context.Settings.EnableSsi && context.Settings.DisableSsi)
            {
                context.WriteError(
                    638,
                    "/enablessi and /disablessi cannot be used together",
                    string.Empty);

                return false;
            }

            if (context.Settings.DisableSsi && !String.IsNullOrWhiteSpace(context.Settings.SsiDuration))
            {
                context.WriteError(
                    638,
                    "/ssiduration cannot be used together with /disablessi",
                    string.Empty);

                return false;
            }

            // Disable alone is valid and resets the duration to NoCustomDuration, so no earlier
            // custom duration is left behind.
            if (context.Settings.DisableSsi)
            {
                Constants.Settings.SsiEnabled = false;
                Constants.Settings.SsiDuration = Constants.SsiDurationHours.NoCustomDuration;
                return true;
            }

            if (context.Settings.EnableSsi && String.IsNullOrWhiteSpace(context.Settings.SsiDuration))
            {
                context.WriteError(
                    638,
                    "/enablessi requires /ssiduration",
                    string.Empty);

                return false;
            }

            if (!context.Settings.EnableSsi && !String.IsNullOrWhiteSpace(context.Settings.SsiDuration))
            {
                context.WriteError(
                    638,
                    "/ssiduration requires /enablessi",
                    string.Empty);

                return false;
            }

            // Reaching this point means enable and a duration are both present. For example, a
            // duration of " 6 " trims to 6 and gives SixHours, while 5 fails.
            if (!TryParseDuration(context.Settings.SsiDuration, out Constants.SsiDurationHours ssiDuration))
            {
                context.WriteError(
                    638,
                    "/ssiduration must be 4 or 6",
                    string.Empty);

                return false;
            }

            Constants.Settings.SsiEnabled = true;
            Constants.Settings.SsiDuration = ssiDuration;
            return true;
        }

        /// <summary>
        /// Accepts only 4 or 6 after trimming whitespace. The out value is always assigned, so it
        /// is defined even when the method returns false.
        /// </summary>
        private static bool TryParseDuration(string input, out Constants.SsiDurationHours ssiDuration)
        {
            // A null input reaches the default branch and fails with the no-custom-duration value.
            switch (input?.Trim())
            {
                case "4":
                    ssiDuration = Constants.SsiDurationHours.FourHours;
                    return true;
                case "6":
                    ssiDuration = Constants.SsiDurationHours.SixHours;
                    return true;
                default:
                    ssiDuration = Constants.SsiDurationHours.NoCustomDuration;
                    return false;
            }
        }
    }
}
