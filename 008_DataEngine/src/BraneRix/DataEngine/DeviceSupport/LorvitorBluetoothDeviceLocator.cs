/*
 * Discovers devices through a Telnet session by reading inquiry lines and "HCI:" lines. It keeps
 * one BluetoothDeviceInfo per address string in cachedDevices and raises DeviceUpdate once a
 * friendly name starting with "_USD" has been split into type, optional name and serial number. An
 * inquiry line creates or reuses the cache entry. If that line carries no name, a name query is
 * queued, and a later "HCI:" line with the same address fills the name in. Entries are never
 * removed from the cache, so an object passed to handlers can be changed again by later lines.
 */
namespace BraneRix.DataEngine.DeviceSupport
{    
    using BraneRix.ComponentModel;
    using BraneRix.DataEngine.Network;
    using System;
    using System.Collections.Generic;
    using System.Globalization;    
    using System.Text.RegularExpressions;

    public class LorvitorBluetoothDeviceLocator
    {
        /// <summary>
        /// Keyed by bda.ToString() on both the inquiry path and the query path, so the lookups
        /// match.
        /// </summary>
        private Dictionary<string, BluetoothDeviceInfo> cachedDevices = new Dictionary<string, BluetoothDeviceInfo>();
        private object sendLock = new object();

        private Telnet telnet;
        private bool queryByInquiry;

        public event EventHandler<LorvitorBluetoothDeviceUpdateEventArgs> DeviceUpdate;
        
        public LorvitorBluetoothDeviceLocator(string host, int port)
        {
            this.telnet = new Telnet(host, port);
            this.telnet.DataReceived += new EventHandler<TelnetEventArgs>(HandleTelnetDataReceived);
        }
                
        public void Connect(string username, string password)
        {
            this.telnet.Connect(username, password, 1000);
        }
       
        /// <summary>
        /// Disconnects from the LORVITOR and stops handling received data.
        /// </summary>
        public void Disconnect()
        {
            this.telnet.Disconnect();
            this.telnet.DataReceived -= new EventHandler<TelnetEventArgs>(HandleTelnetDataReceived);
        }

        public void Inquiry(bool queryForFriendlyName)
        {
            this.telnet.AddCommand(new TelnetPromptCommand());
        }

        /// <summary>
        /// Resolves the BD_ADDR into a friendly name
        /// </summary>
        /// <param name="bda">A <see cref="BluetoothAddress"/> structure that represents 
        /// the Bluetooth address of the remote device </param>
        public void QueryForFriendlyName(BluetoothAddress bda)
        {
            if (bda == null)
            {
                return;
            }

            // Replies are matched to cached devices by address in HandleQueryResponse, not by the
            // order they arrive in.
            this.telnet.AddCommand(new BluetoothAddressCommand(bda));            
        }

        private void HandleTelnetDataReceived(object sender, TelnetEventArgs e)
        {
            this.HandleTelnetDataReceived(e.Line);
        }

        private void HandleTelnetDataReceived(string line)
        {
            // The inquiry prefix is matched without regard to case, but "HCI:" must match exactly.
            if (line.StartsWith("Inquiry: BD_ADDR", StringComparison.CurrentCultureIgnoreCase))
            {                
                HandleInquiryResponseLine(line);
            }
            else if (line.StartsWith("HCI:"))
            {
                HandleQueryResponse(line);
            }
        }
        
        /// <summary>
        /// The address is the second token here, except in the re-query branch. That branch runs
        /// when the line has the prefix from StringTable or no name could be parsed, and it is only
        /// taken when queryByInquiry is true, reading the address from the third token.
        /// </summary>
        private void HandleQueryResponse(string response)
        {
            string[] parts = response.Split(' ');
            if (parts.Length > 1)
            {
                string friendlyName = ParseHCIStackName(response);
                if (response.StartsWith(StringTable.GetString(-1347862760)) || string.IsNullOrEmpty(friendlyName))
                {
                    if (!queryByInquiry)
                    {
                        return;
                    }

                    var bda = BluetoothAddress.Parse(parts[2]);
                    if (bda != null)
                    {
                        QueryForFriendlyName(bda);
                        return;
                    }
                }
                else
                {
                    var bda = BluetoothAddress.Parse(parts[1]);
                    BluetoothDeviceInfo deviceInfo;
                    // A reply for an address never seen in an inquiry line is dropped.
                    if (bda == null || !cachedDevices.TryGetValue(bda.ToString(), out deviceInfo))
                    {
                        return;
                    }

                    deviceInfo.FriendlyName = ParseHCIStackName(response);
                    this.HandleDeviceUpdate(deviceInfo);
                }
            }    
        }

        /// <summary>
        /// Lines of 40 characters or fewer are ignored. The second token is the address and the
        /// third is the device class in hex, e.g. "5A020C" gives 0x5A020C. An unparsable class
        /// leaves 0.
        /// </summary>
        private void HandleInquiryResponseLine(string line)
        {
            string[] parts = line.Split(' ');
            if (line.Length > 40)
            {
                if (parts.Length > 2)
                {
                    uint deviceClass = 0;
                    uint.TryParse(parts[2], System.Globalization.NumberStyles.HexNumber, CultureInfo.CurrentCulture, out deviceClass);

                    var bda = BluetoothAddress.Parse(parts[1]);
                    if (bda == null)
                    {
                        return;
                    }

                    BluetoothDeviceInfo deviceInfo = null;
                    // An existing entry keeps the class from its first inquiry line. The class on
                    // later lines is not used.
                    if (cachedDevices.ContainsKey(bda.ToString()))
                    {
                        deviceInfo = cachedDevices[bda.ToString()];
                    }
                    else
                    {
                        deviceInfo = new BluetoothDeviceInfo() 
                        {                         
                            BDA = bda,
                            Class = deviceClass,
                        };
                                        
                        cachedDevices.Add(deviceInfo.BDA.ToString(), deviceInfo);
                    }
                    
                    // Overwritten on every inquiry line. It is empty when the line has no "HCI:
                    // ... retrieved" part, and that triggers a name query instead of an update.
                    deviceInfo.FriendlyName = ParseHCIStackName(line);
                    if (string.IsNullOrEmpty(deviceInfo.FriendlyName))
                    {
                        QueryForFriendlyName(deviceInfo.BDA);
                    }
                    else
                    {
                        HandleDeviceUpdate(deviceInfo);
                    }
                    
                }
            }
        }

        private void HandleDeviceUpdate(BluetoothDeviceInfo deviceInfo)
        {
            // Devices whose names do not parse are never reported, though they stay cached.
            if (!AnalyzeFriendlyName(deviceInfo))
            {
                return;
            }

            // Copying the event first means a handler removed between the null check and the call
            // cannot cause a null call.
            var temp = this.DeviceUpdate;
            if (temp != null)
            {
                temp(this, new LorvitorBluetoothDeviceUpdateEventArgs(deviceInfo));
            }
        }

        /// <summary>
        /// Parse the type, manufacture name(optional), and serial number
        /// </summary>
        private bool AnalyzeFriendlyName(BluetoothDeviceInfo info)
        {
            if (string.IsNullOrEmpty(info.FriendlyName) || !IsParsableFriendlyName(info))
            {
                return false;
            }

            // Example: "_USD_A1_42" splits, after the leading underscore, into "USD", "A1" and
            // "42". A name that passes the prefix check always starts with an underscore, which
            // is skipped before splitting.
            string[] parts = info.FriendlyName.Substring(1).Split('_');
            // Two parts give type and serial, and three give type, name and serial. Any other
            // count, e.g. "_USD" alone with one part, is rejected and raises no update.
            if (parts.Length == 2)
            {
                info.Type = parts[0];
                info.SerialNumber = parts[1];

                return true;
            }
            else if (parts.Length == 3)
            {
                info.Type = parts[0];
                info.Name = parts[1];
                info.SerialNumber = parts[2];

                return true;
            }

            return false;
        }

        private bool IsParsableFriendlyName(BluetoothDeviceInfo info)
        {            
            // The comparison ignores case, so "_usd_A1_42" is accepted too.
            return info.FriendlyName.StartsWith("_USD", StringComparison.CurrentCultureIgnoreCase);
        }

        private string ParseHCIStackName(string line)
        {
            // The greedy capture takes everything between "HCI: " and the last " retrieved", e.g.
            // "HCI: _USD_A1_42 retrieved" gives "_USD_A1_42".
            var match = System.Text.RegularExpressions.Regex.Match(line, @"HCI:\s(.*)\sretrieved");
            if (!match.Success)
            {
                return string.Empty;
            }

            return match.Groups[1].Value;
        }
        
        public bool IsBusy()
        {
            // Returns false when there is no session. Otherwise it reports whether commands are
            // still queued.
            return this.telnet == null ? false : this.telnet.CommandsOnQueue;
        }

        public bool IsConnected()
        {
            return this.telnet == null ? false : this.telnet.IsConnected;
        }

        /// <summary>
        /// Carries the cached object itself, not a copy.
        /// </summary>
        public class LorvitorBluetoothDeviceUpdateEventArgs : EventArgs
        {
            BluetoothDeviceInfo deviceInfo;

            public LorvitorBluetoothDeviceUpdateEventArgs(BluetoothDeviceInfo deviceInfo)
            {
                DeviceInfo = deviceInfo;
            }

            public BluetoothDeviceInfo DeviceInfo
            {
                get
                {
                    return this.deviceInfo;
                }
                private set
                {
                    this.deviceInfo = value;
                }
            }
        }
    }
}
