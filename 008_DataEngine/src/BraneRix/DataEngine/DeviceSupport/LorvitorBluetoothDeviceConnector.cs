/*
 * Tracks links opened through one Telnet session. CallRFCOMM queues a request, and reply lines are
 * sent by prefix to handlers that give it a link number, mark it connected, or remove it when
 * closed. A request waits in commandQueue until a "LinkID:" line arrives. It is then matched first
 * in, first out and stored in linkIndex under that number, and a later "Connect:" line for that
 * number sets its port and raises ConnectionEstablished. Caller threads and the Telnet receive
 * handler share both collections under sendLock. Events are raised while that lock is held.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    using BraneRix.ComponentModel;
    using BraneRix.DataEngine.Network;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Text.RegularExpressions;

    public class LorvitorBluetoothDeviceConnector
    {
        /// <summary>
        /// Every command goes through this session's command queue, except Quit, which writes
        /// straight to it.
        /// </summary>
        private Telnet telnet;
        private object sendLock = new object();
        /// <summary>
        /// Keyed by the hub's link number. Every read and write happens under sendLock.
        /// </summary>
        private readonly Dictionary<int, LorvitorBluetoothRFCOMMConnection> linkIndex = new Dictionary<int, LorvitorBluetoothRFCOMMConnection>();
        /// <summary>
        /// Requests that have been sent but have no link number yet. Matching assumes the "LinkID:"
        /// replies come back in the same order as the connect commands were added.
        /// </summary>
        private readonly Queue<LorvitorBluetoothRFCOMMConnection> commandQueue = new Queue<LorvitorBluetoothRFCOMMConnection>();
        private IPAddress ipAddress;
        private int port;

        public event EventHandler<ConnectionEventArgs> ConnectionLost;
        public event EventHandler<ConnectionEventArgs> ConnectionEstablished;
        public event EventHandler<ConnectionEventArgs> ConnectionResponse;

        /// <summary>
        /// Only subscribes to received lines; nothing is sent until Connect is called.
        /// </summary>
        public LorvitorBluetoothDeviceConnector(string host, int port)
        {
            this.telnet = new Telnet(host, port);
            this.telnet.DataReceived += new EventHandler<TelnetEventArgs>(this.HandleTelnetDataReceived);
        }
               
        public void Connect(string username, string password)
        {
            this.telnet.Connect(username, password, 200);
        }

        public void Disconnect()
        {
            this.telnet.Disconnect();
            // Removing a newly built delegate works because delegates for the same method on the
            // same instance compare equal.
            this.telnet.DataReceived -= new EventHandler<TelnetEventArgs>(this.HandleTelnetDataReceived);
        }                        

        /// <summary>
        /// Returns copies taken under the lock, so callers cannot change the stored entries or see
        /// them change later.
        /// </summary>
        public LorvitorBluetoothRFCOMMConnection[] Connections
        {
            get 
            {
                lock (sendLock) 
                {
                    return this.linkIndex.Values.Select(x => x.Clone()).ToArray();
                }
            }
        }

        public void SetAuthentication(string pin)
        {
            this.telnet.AddCommand(new FormattedTelnetCommand(pin));
        }

        public void CloseAllLinks()
        {
            // Enumerates a snapshot taken under sendLock, so receive handlers cannot change it
            // during the loop.
            lock (sendLock)
            {
                // Only links marked connected get a command. Entries that have a link number but
                // no "Connect:" line yet are skipped.
                foreach (var i in this.linkIndex.Where(x => x.Value.Connected).ToArray())
                {
                    this.telnet.AddCommand(new SelectChannelCommand(i.Value.LinkID));
                }
            }
        }

        public void Quit()
        {
            // Bypasses the command queue and is written at once.
            this.telnet.Write("quit");
        }

        /// <summary>
        /// The new record keeps LinkID -1 and Port -1 until the replies for it arrive.
        /// </summary>
        public void CallRFCOMM(BluetoothAddress bda, int rfcommChannel)
        {            
            LorvitorBluetoothRFCOMMConnection connection = new LorvitorBluetoothRFCOMMConnection() 
            { 
                BDA = bda, 
                RFCOMMChannel = rfcommChannel 
            };

            // Enqueueing and adding the command under one lock keeps the queue order the same as
            // the command order when several callers race.
            lock (sendLock)
            {
                this.commandQueue.Enqueue(connection);
                this.telnet.AddCommand(new BluetoothConnectCommand(bda, rfcommChannel));
            }
        }

        private void HandleTelnetDataReceived(object sender, TelnetEventArgs e)
        {
            this.HandleTelnetDataReceived(e.Line);
        }

        private void HandleTelnetDataReceived(string line)
        {
            if (line.StartsWith("Connect:"))
            {
                HandleConnect(line);
                return;
            }

            if (line.StartsWith("LinkID:"))
            {                
                HandleLinkID(line);
                return;
            }

            if (line.StartsWith("Closed:"))
            {
                HandleClosed(line);
                return;
            }

            if(line.StartsWith("Listing:"))
            {                
                HandleListings(line);
                return;
            }
        }

        private void HandleListings(string p)
        {
            string[] split = p.Split(' ');
            if (split.Length < 3)
            {
                return;
            }

            // The first token must be exactly "Listing:", so a line such as "Listing:5 a b" is
            // ignored.
            if (split[0] == "Listing:")
            {
                int linkID;

                if (!int.TryParse(split[1], out linkID))
                {
                    return;
                }

                lock (sendLock)
                {
                    // Entries built from a listing have no address and an RFCOMM channel of -1.
                    linkIndex.Add(linkID, new LorvitorBluetoothRFCOMMConnection()
                        {
                            LinkID = linkID,
                            Connected = true                        
                        });
                }
            }
        }

        /// <summary>
        /// Expects exactly two tokens, e.g. "LinkID: 3" gives link 3 to the oldest pending request.
        /// </summary>
        private void HandleLinkID(string p)
        {            
            string[] split = p.Split(' ');            
            if (split.Length != 2)
            {
                return;
            }

            int linkID = -1;                        
            int.TryParse(split[1], out linkID);

            lock (sendLock)
            {
                // Negative numbers are rejected before any pending request is taken off the queue.
                if (linkID < 0)
                {
                    return;
                }

                if (commandQueue.Count <= 0)
                {
                    return;
                }

                var connection = commandQueue.Dequeue();
                connection.LinkID = linkID;

                // If the number is already present, the dequeued request is dropped and the
                // existing entry is kept.
                if(!linkIndex.ContainsKey(linkID))
                    linkIndex.Add(linkID, connection);
            }
        }
        
        private void HandleClosed(string line)
        {
            // Example: "Closed: 3 -1 timeout" gives error "-1" and reason "timeout", because the
            // first number after the prefix is the link number. If the match fails, both
            // stay empty.
            var match = System.Text.RegularExpressions.Regex.Match(line.Trim(), @"^Closed:\s(?<link>[+-]?\d+)\s(?<error>[+-]?\d+)\s(?<reason>.+)");
            string errorCode = string.Empty;
            string reason = string.Empty;

            if (match.Success)
            {
                errorCode = match.Groups["error"].Value;
                reason = match.Groups["reason"].Value;
            }
            
            // Needs at least four tokens, as in "Closed: 3 -1 timeout".
            string[] split = line.Split(' ');
            if (split.Length <= 3)
            {
                return;
            }

            int linkID;

            // An unparsable number becomes -1, which fails the range check below, so no event is
            // raised.
            if (!int.TryParse(split[1], out linkID))
            {
                linkID = -1;
            }

            lock (sendLock)
            {                
                // Only link numbers 0 to 15 are handled.
                if (linkID >= 0 && linkID < 16)
                {
                    if (linkIndex.ContainsKey(linkID))
                    {
                        // Every insert sets LinkID equal to its key, so this finds the same entry
                        // as indexing by linkID.
                        var connection = linkIndex.Values.FirstOrDefault(x => x.LinkID == linkID);
                        linkIndex.Remove(linkID);

                        if (this.ConnectionLost != null)
                        {
                            this.ConnectionLost(this, new ConnectionEventArgs(connection) { Reason = reason, ErrorCode = errorCode });
                        }

                    }

                    // Raised for every in-range close, even for an unknown number, and always with
                    // a null Connection.
                    if (this.ConnectionResponse != null)
                    {
                        this.ConnectionResponse(this, new ConnectionEventArgs(null) { Reason = reason, ErrorCode = errorCode });
                    }
                }
            }
        }

        /// <summary>
        /// Expects at least four tokens, e.g. "Connect: 3 x 5000" gives link 3 and port 5000. An
        /// unparsable port is stored as 0, because TryParse writes 0 on failure.
        /// </summary>
        private void HandleConnect(string line)
        {
            string[] split = line.Split(' ');
            if (split.Length <= 3)
            {
                return;
            }

            int linkID = -1;
            int.TryParse(split[1], out linkID);

            lock (sendLock)
            {
                if (linkID < 0 || linkID >= 16)
                    return;

                // A "Connect:" for a number that never came from a "LinkID:" or "Listing:" line
                // raises nothing.
                if (!linkIndex.ContainsKey(linkID))
                {
                    return;
                }
                
                var connection = linkIndex[linkID];
                int port;
                int.TryParse(split[3], out port);

                connection.Port = port;                                
                connection.Connected = true;

                if(this.ConnectionEstablished != null)
                {
                    this.ConnectionEstablished(this, new ConnectionEventArgs(connection));
                }

                // Once a link connects, every entry not yet connected is removed, including
                // requests that got a number but no "Connect:" line.
                int[] unused = linkIndex.Where(x => !x.Value.Connected).Select(x => x.Value.LinkID).ToArray();
                foreach (var i in unused)
                {
                    linkIndex.Remove(i);
                }
            }
        }

        public LorvitorBluetoothRFCOMMConnection GetRFCOMMChannelConnection(int rfcommChannel)            
        {            
            lock (sendLock)
            {
                // Single throws when no entry, or more than one entry, has this channel. Entries
                // from listings all have channel -1.
                return this.linkIndex.Values.Single(x => x.RFCOMMChannel == rfcommChannel);
            }
        }        
             
        public bool IsBusy()
        {            
            if (this.telnet == null)
                return false;

            // Reports whether the session still has queued commands.
            return this.telnet.CommandsOnQueue;
        }
        
        public void ClearAllLinks()
        {
            // Takes sendLock. Requests that are still queued are kept.
            lock (sendLock)
            {
                this.linkIndex.Clear();
            }
        }

        public void ListAllConnections()
        {
            this.telnet.AddCommand(new CountedResponseCommand());
        }

        /// <summary>
        /// Connection is null when this is raised through ConnectionResponse.
        /// </summary>
        public class ConnectionEventArgs : EventArgs
        {
            LorvitorBluetoothRFCOMMConnection connection;
            string errorCode;
            string reason;

            public ConnectionEventArgs(LorvitorBluetoothRFCOMMConnection connection)
            {
                Connection = connection;
            }

            public LorvitorBluetoothRFCOMMConnection Connection
            {
                get
                {
                    return this.connection;
                }
                private set
                {
                    this.connection = value;
                }
            }

            public string ErrorCode
            {
                get
                {
                    return errorCode;
                }

                set
                {
                    errorCode = value;
                }
            }

            public string Reason
            {
                get
                {
                    return reason;
                }

                set
                {
                    reason = value;
                }
            }
        }
        
        /// <summary>
        /// A value of -1 means not known yet. The receive handlers fill in LinkID, Port and
        /// Connected.
        /// </summary>
        public class LorvitorBluetoothRFCOMMConnection
        {
            private int port;
            private BluetoothAddress bda;
            private int rfcommChannel;
            private int linkID;
            private bool connected;

            public LorvitorBluetoothRFCOMMConnection()
            {
                this.Port = -1;
                this.BDA = null;
                this.RFCOMMChannel = -1;
                this.LinkID = -1;
                this.Connected = false;
            }

            public int Port
            {
                get
                {
                    return this.port;
                }
                set
                {
                    this.port = value;
                }
            }

            public BluetoothAddress BDA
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

            public int RFCOMMChannel
            {
                get
                {
                    return this.rfcommChannel;
                }
                set
                {
                    this.rfcommChannel = value;
                }
            }

            public int LinkID
            {
                get
                {
                    return this.linkID;
                }
                set
                {
                    this.linkID = value;
                }
            }

            public bool Connected
            {
                get
                {
                    return this.connected;
                }
                set
                {
                    this.connected = value;
                }
            }

            /// <summary>
            /// Copies all five fields. BDA is assigned, not cloned.
            /// </summary>
            public LorvitorBluetoothRFCOMMConnection Clone()
            {
                LorvitorBluetoothRFCOMMConnection connection = new LorvitorBluetoothRFCOMMConnection();

                connection.Port = Port;
                connection.BDA = BDA;
                connection.RFCOMMChannel = RFCOMMChannel;
                connection.LinkID = this.LinkID;
                connection.Connected = Connected;

                return connection;
            }

        }
    }
}
