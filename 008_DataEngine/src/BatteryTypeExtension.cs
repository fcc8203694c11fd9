/*
 * Extends the recording template parser with a "battery-type" entry. When a template is parsed, a
 * numeric token is turned into a battery type string and stored in the template properties. When
 * property lines are built, that string is turned back into an index and written on an extra
 * "cell=1,bat=" line.
 */
using System;
using System.Text;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.ComponentModel;

/// <summary>
/// Adds the battery type to the recording template parsing and device configuration.
/// </summary>
internal sealed class BatteryTypeExtension : RecordingTemplateParser2
{
    public BatteryTypeExtension()
    {
        this.RegisterHandler("battery-type", new CommandRouter.CommandHandler(DeviceInitExtractBatteryType));
    }

    protected override int GetFormatVersion()
    {
        return 2;
    }


    private void DeviceInitExtractBatteryType(string[] split, RecordingTemplate record)
    {
        // A negative value leaves the property unset. That covers this -1 when the line has no
        // second token.
        int batteryTypeValue = -1;

        if (split.Length > 1)
            int.TryParse(split[1], out batteryTypeValue);

        if (batteryTypeValue >= 0)
            record.Properties["battery-type"] = LorvitorDeviceUtilities.GetBatteryTypeString(batteryTypeValue);
    }


    protected override string BuildPropertyLines(RecordingTemplate parameters)
    {
        string initTxt = base.BuildPropertyLines(parameters);

        if (parameters.Properties.ValueExists("battery-type"))
        {
            System.Text.StringBuilder newtxt = new System.Text.StringBuilder();
            newtxt.Append(initTxt);

            string val = (string)parameters.Properties["battery-type"];
            // The string is compared with two table entries, case-insensitively in the current
            // culture. A match on the first gives "cell=1,bat=2", a match on the second gives
            // "bat=1", and any other value gives "bat=0".
            int idx = 0;

            if (string.Compare(val, StringTable.GetString(-1347864331), StringComparison.CurrentCultureIgnoreCase) == 0)
                idx = 2;
            else if (string.Compare(val, StringTable.GetString(-1347864349), StringComparison.CurrentCultureIgnoreCase) == 0)
                idx = 1;

            newtxt.Append("cell=1,bat=");
            newtxt.AppendLine(idx.ToString());

            return newtxt.ToString();
        }

        return initTxt;
    }
}
