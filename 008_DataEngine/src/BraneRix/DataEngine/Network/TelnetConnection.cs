using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BraneRix.DataEngine.Network
{
    /// <summary>
    /// Thin TCP wrapper that strips Telnet commands out of what it reads and refuses every option
    /// the server proposes except option 3.
    /// </summary>
    public class TelnetConnection : IDisposable
    {
        TcpClient _tcpClient;
        int _loginTimeOutMs = 200;

        /// <summary>
        /// Creates a TCP Connection that can be used to telnet     
        /// </summary>
        /// <param name="Hostname">HostName or IP address of the telnet Server</param>
        /// <param name="Port">Port number - Port 23 or as given by the telnet server</param>
        public TelnetConnection(string Hostname, int Port)
        {
            // attempts to connect the Server on the Port given
            _tcpClient = new TcpClient(Hostname, Port);
        }

        /// <summary>Performs a very simple login function for a basic telnet client</summary>
        /// <param name="Username">If not empty - Looks for Username prompt and enters value</param>
        /// <param name="Password">If Username has been entered then looks for password prompt</param>
        /// <param name="LoginTimeOutMs">Longer times may be needed depending on Server speed and network latency</param>
        /// <returns>Returns all the text recieved through the termination of login </returns>
        public string Login(string Username, string Password, int LoginTimeOutMs)
        {
            // Read sleeps _loginTimeOutMs after each chunk, so the login timeout is swapped in
            // only for the duration of the login. On an exception the old value is not restored.
            int oldTimeOutMs = _loginTimeOutMs;
            _loginTimeOutMs = LoginTimeOutMs;
            string s = Read();
            if (!s.TrimEnd().EndsWith(":"))
                throw new Exception("Failed to connect : no login prompt received.");
            WriteLine(Username);
            s += Read();
            // A password prompt may end in ':' or '$'.
            if (!s.TrimEnd().EndsWith(":") && !s.TrimEnd().EndsWith("$"))
                throw new Exception("Failed to connect : no password prompt received.");
            WriteLine(Password);
            s += Read();
            _loginTimeOutMs = oldTimeOutMs;
            return s;
        }

        public void WriteLine(string cmd)
        {
            Write(cmd + "\n");
        }

        public void Write(string cmd)
        {
            // With no live socket, the write is silently dropped.
            if (_tcpClient == null || _tcpClient.Client == null || !_tcpClient.Connected)
            {
                return;
            }
            Byte[] buf = System.Text.ASCIIEncoding.ASCII.GetBytes(cmd.Replace("\0xFF", "\0xFF\0xFF"));
            _tcpClient.GetStream().Write(buf, 0, buf.Length);
        }

        /// <summary>Reads in a single chunk of information, there may be more after if processing takes a long time to complete </summary>
        /// <returns>Returns any string buffered by the telnet Server</returns>
        public string Read()
        {
            if (_tcpClient == null || _tcpClient.Client == null || !_tcpClient.Connected)
                return null;
            StringBuilder sb = new StringBuilder();
            do
            {
                ParseTelnet(sb);
                Thread.Sleep(_loginTimeOutMs);
            } while (_tcpClient.Available > 0);
            return sb.ToString();
        }
        
        public bool IsConnected
        {
            get { return _tcpClient.Connected; }
        }

        public int Available
        {
            get
            {
                return _tcpClient.Available;
            }
        }

        /// <summary>Closes the TCP connection and releases its socket</summary>
        public void Dispose()
        {
            if (_tcpClient != null)
                _tcpClient.Close();
        }

        /// <summary>
        /// Drains the bytes available now. Plain bytes are appended as chars, and IAC (255)
        /// sequences are consumed here and never reach the text.
        /// </summary>
        void ParseTelnet(StringBuilder sb)
        {
            while (_tcpClient.Available > 0)
            {
                int input = _tcpClient.GetStream().ReadByte();
                switch (input)
                {
                    case -1:
                        break;
                    case (int)'\xff':
                        {
                            // Interpret as command
                            int inputverb = _tcpClient.GetStream().ReadByte();
                            if (inputverb == -1) break;
                            switch (inputverb)
                            {
                                // IAC IAC is an escaped data byte 255.
                                case (int)'\xff':
                                    {
                                        //literal 255
                                        sb.Append((char)inputverb);
                                        break;
                                    }
                                case (int)'\xfb':
                                case (int)'\xfc':
                                case (int)'\xfd':
                                case (int)'\xfe':
                                    {
                                        //## 3 byte command
                                        //## 254 DON'T 253 DO 252 WON'T 251 WILL
                                        int inputoption = _tcpClient.GetStream().ReadByte();
                                        if (inputoption == -1)
                                            break;
                                        _tcpClient.GetStream().WriteByte(0xff);
                                        // Option 3 is accepted: DO is answered with WILL, and the
                                        // other verbs with DO. Any other option is refused: DO is
                                        // answered with WONT, and the other verbs with DONT. For
                                        // example, FF FD 18 gets the reply FF FC 18.
                                        if (inputoption == 0x03)
                                            _tcpClient.GetStream().WriteByte(inputverb == 0xfd ? (byte)0xfb : (byte)0xfd);
                                        else
                                            _tcpClient.GetStream().WriteByte(inputverb == 0xfd ? (byte)0xfc : (byte)0xfe);
                                        _tcpClient.GetStream().WriteByte((byte)inputoption);
                                        break;
                                    }
                                // Two-byte commands other than IAC IAC are discarded.
                                default:
                                    break;
                            }
                            break;
                        }
                    default:
                        sb.Append((char)input);
                        break;
                }
            }
        }
    }
}
