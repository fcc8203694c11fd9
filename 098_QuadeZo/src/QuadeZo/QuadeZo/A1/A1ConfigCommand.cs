/*
 * Builds the text of an A1 configuration command. It holds an optional SETCLOCK line with the
 * device clock in compact ISO form, then the closing <CMPLT> marker.
 */
using System;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace QuadeZo.QuadeZo.A1
{
    public class A1ConfigCommand : DeviceCommand
    {
        private DateTime? _deviceClock;
        public A1ConfigCommand(DateTime? deviceClock)
        {
            this._deviceClock = deviceClock;
        }

        public override string GetCommandString()
        {
            var sb = new StringBuilder();
            if (_deviceClock.HasValue)
            {
                var temp = $"SETCLOCK={_deviceClock.Value.ToCompactISOString(false)}";
                // This line ends with a bare \n, while AppendLine below ends the marker with
                // Environment.NewLine. With a null clock the command is the marker line alone.
                sb.Append($"{temp}\n");
            }
            sb.AppendLine("<CMPLT>");
            return sb.ToString();
        }
    }
}
