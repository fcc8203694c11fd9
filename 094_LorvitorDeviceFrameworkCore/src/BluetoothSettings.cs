/*
 * Stores an address string, a PIN and a list of channels; the constructor sets all three, and
 * afterwards only the address has a public setter.
 */
using System.Collections.Generic;

namespace Lorvitor.DeviceFrameworkCore
{
    public class BluetoothSettings
    {
        private string bda;
        private string pin;
        private List<BluetoothSettingsChannel> channels;
        public BluetoothSettings(string bda, string pin)
        {
            this.BDA = bda;
            this.SetChannels(new List<BluetoothSettingsChannel>());
            this.SetPin(pin);
        }
        public string BDA
        {
            get
            {
                return this.bda;
            }
            set
            {
                this.bda = value;
            }
        }
        public string Pin
        {
            get
            {
                return this.pin;
            }
        }
        private void SetPin(string pin)
        {
            this.pin = pin;
        }
        /// <summary>
        /// Hands out the stored list itself, created empty in the constructor, so callers add or
        /// remove channels by changing it in place; it is never null.
        /// </summary>
        public List<BluetoothSettingsChannel> Channels
        {
            get
            {
                return this.channels;
            }
        }
        private void SetChannels(List<BluetoothSettingsChannel> channels)
        {
            this.channels = channels;
        }
    }
}
