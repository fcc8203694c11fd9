/*
 * Runs a line-based telnet session on a background thread. Callers queue commands with Write or
 * AddCommand, and the worker sends them one at a time over a TelnetConnection that is opened in
 * the constructor. A command stays in flight until its Handled override accepts a response line,
 * or until its TimeOut passes with no new data; only then is the next one dequeued. Received text
 * is split at line feeds, and each line, along with status and error messages, is raised through
 * DataReceived. Callers and the worker share the queue and the in-flight command under
 * _commandQueueLock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;

namespace BraneRix.DataEngine.Network
{
    public class Telnet
    {
        #region Commands

        /// <summary>
        /// A queued command line, which subclasses can extend to recognise when its response is
        /// complete.
        /// </summary>
        public class TelnetCommand
        {
            private string _Command;
            private int _TimeOut;

            public TelnetCommand()
            { }

            public string Command
            {
                get { return _Command; }
                set { _Command = value; }
            }

            /// <summary>
            /// Milliseconds the worker keeps this command in flight, counted from the send or from
            /// the latest chunk of received data, before it moves on.
            /// </summary>
            public int TimeOut
            {
                get { return _TimeOut; }
                set { _TimeOut = value;}
            }

            /// <summary>
            /// The base version never ends a command early, so the command lasts its full TimeOut.
            /// An override that returns true for a line lets the worker send the next command at
            /// once.
            /// </summary>
            public virtual bool Handled(string response)
            {
                return false;
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// StopTelnet sets this to wake the worker from its 200 ms idle wait, so the worker sees
        /// _running false without delay.
        /// </summary>
        private readonly AutoResetEvent _stopWorker = new AutoResetEvent(false);
        private Thread _worker;

        private StringBuilder _buffer = new StringBuilder();
        private Queue<TelnetCommand> _commandQueue = new Queue<TelnetCommand>();
        /// <summary>
        /// The command that has been sent and is awaiting completion; null when the worker may send
        /// the next one.
        /// </summary>
        private TelnetCommand _lastCommand;
        private readonly TelnetConnection _telnetConnection;
        private readonly object _commandQueueLock = new object();

        private EventHandler<TelnetEventArgs> _onDataReceived;

        private string _host;
        private int _port;

        private volatile bool _running = true;

        #endregion
        
        #region Constructor

        /// <summary>
        /// TelnetConnection opens the TCP connection in its constructor, so creating a Telnet
        /// connects at once and can throw if the host cannot be reached.
        /// </summary>
        public Telnet(string host, int port)
        {
            this.Host = host;
            this.Port = port;
            _telnetConnection = new TelnetConnection(host, port);
        }
        #endregion

        #region Properties

        public string Host
        {
            get { return _host; }
            private set { _host = value; }
        }

        public int Port
        {
            get { return _port; }
            private set { _port = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Add and remove swap the delegate in a compare-and-exchange loop. The loop retries
        /// whenever another thread changed _onDataReceived between the read and the swap, so
        /// subscribing needs no lock.
        /// </summary>
        public event EventHandler<TelnetEventArgs> DataReceived
        {
            add
            {
                EventHandler<TelnetEventArgs> handler = null;
                EventHandler<TelnetEventArgs> desired = null;
                do
                {
                    handler = _onDataReceived;
                    desired = handler == null ? value : (EventHandler<TelnetEventArgs>)Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(ref _onDataReceived, desired, handler) != handler);
            }
            remove
            {
                EventHandler<TelnetEventArgs> handler = null;
                EventHandler<TelnetEventArgs> desired = null;
                do
                {
                    handler = _onDataReceived;
                    desired = (EventHandler<TelnetEventArgs>)Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(ref _onDataReceived, desired, handler) != handler);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears pending commands so nothing from an earlier session is sent, then restarts the
        /// worker. It queues a bare line feed, then the username and the password, each with a wait
        /// of timeout ms. It does not reopen the TCP connection, and failures are reported through
        /// DataReceived rather than thrown.
        /// </summary>
        public void Connect(string username, string password, int timeout)
        {
            try
            {
                lock (_commandQueueLock)
                {
                    _commandQueue.Clear();
                }

                StopTelnet();
                StartTelnet();
                

                Write("\n");


                Write(username, timeout);
                Write(password, timeout);
            }
            catch (Exception exception)
            {
                FireTelnetDataRecievedEvent(string.Format("Telnet:\tError connecting to device:\r\n{0}", exception.Message));
            }
        }


        public void Disconnect()
        {
            StopTelnet();

            FireTelnetDataRecievedEvent("Telnet Disconnected");
        }

        public void Write(string command)
        {
            Write(command, 1000);
        }

        public void Write(string command, int timeout)
        {
            var commandToSend = new TelnetCommand();
            commandToSend.Command = command;
            commandToSend.TimeOut = timeout;
            AddCommand(commandToSend);
        }

        public void AddCommand(TelnetCommand command)
        {
            lock (_commandQueueLock)
            {
                _commandQueue.Enqueue(command);
            }
        }

        /// <summary>
        /// True while commands are waiting or one is still in flight, so it stays true until the
        /// last command finishes.
        /// </summary>
        public bool CommandsOnQueue
        {
            get
            {
                bool result;

                lock (_commandQueueLock)
                {
                    result = _commandQueue.Count > 0 || _lastCommand != null;
                }
                return result;
            }
        }

        private void StartTelnet()
        {
            StopTelnet();

            _running = true;
            _worker = new Thread(DoTelnet);
            _worker.Start();
        }

        /// <summary>
        /// Asks the worker to end and waits up to 2 s, then interrupts it and waits 2 s more;
        /// _worker is cleared even if the thread is still alive.
        /// </summary>
        private void StopTelnet()
        {
            if (_worker != null && _worker.IsAlive)
            {
                _running = false;
                _stopWorker.Set();
                _worker.Join(2000);
                if (_worker.IsAlive)
                {
                    _worker.Interrupt();
                    _worker.Join(2000);
                }
            }
            _worker = null;
        }

        /// <summary>
        /// Each pass sends the next command if none is in flight, reads and dispatches any waiting
        /// data, then ends the in-flight command once its timeout has passed. Example: with a 1000
        /// ms timeout and data arriving 800 ms after the send, the stopwatch restarts, so the next
        /// command goes about 1000 ms after that data.
        /// </summary>
        private void DoTelnet()
        {
            var timeout = 0;
            var sw = new Stopwatch();

            while (_running)
            {
                var waitForSignal = true;
                try
                {
                    lock (_commandQueueLock)
                    {
                        if (_lastCommand == null && _commandQueue.Count > 0)
                        {
                            _lastCommand = _commandQueue.Dequeue();
                            timeout = _lastCommand.TimeOut;
                            sw.Restart();
                            _telnetConnection.WriteLine(_lastCommand.Command);
                        }

                        // While more commands are queued, the pass skips the 200 ms wait below.
                        if (_commandQueue.Count > 0)
                        {
                            waitForSignal = false;
                        }
                    }

                    if (_telnetConnection.Available > 0)
                    {
                        // A short pause lets more of the response arrive, so it is read in fewer
                        // chunks.
                        Thread.Sleep(100);
                        var str = _telnetConnection.Read();

                        TelnetStreamRecieved(str);
                        sw.Restart();
                    }

                    if(_lastCommand != null && sw.ElapsedMilliseconds > timeout)
                    {
                        timeout = 0;
                        sw.Stop();
                        _lastCommand = null;
                    }
                }
                catch (Exception exception)
                {
                    FireTelnetDataRecievedEvent(string.Format("Telnet:\tError connecting to device:\r\n{0}", exception.Message));
                }

                if (waitForSignal)
                {
                    _stopWorker.WaitOne(200);
                }
            }

        }

        /// <summary>
        /// Exceptions from subscribers are swallowed, so a failing handler cannot end the worker
        /// loop or Connect.
        /// </summary>
        private void FireTelnetDataRecievedEvent(string str)
        {
            if(_onDataReceived == null)
            {
                return;
            }

            try
            {
                _onDataReceived(this, new TelnetEventArgs(DateTime.Now, str));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Empties the buffer if it already holds more than 1000 characters. It then raises each
        /// complete line without its line feed and keeps the remainder. Example: buffer "ab\r\ncd"
        /// raises "ab\r" and leaves "cd" for the next read.
        /// </summary>
        private void TelnetStreamRecieved(string str)
        {
            if(_buffer.Length > 1000)
            {
                _buffer.Clear();
            }
            _buffer.Append(str);

            var i = -1;

            do
            {
                var bString = _buffer.ToString();
                i = bString.IndexOf("\n", StringComparison.OrdinalIgnoreCase);
                if(i >= 0)
                {
                    var temp = bString.Substring(0, i);

                    // A line the in-flight command accepts ends that command, so the next one is
                    // sent on the worker's next pass.
                    if (_lastCommand != null && _lastCommand.Handled(temp))
                    {
                        _lastCommand = null;
                    }

                    FireTelnetDataRecievedEvent(temp);
                    _buffer.Remove(0, i + 1);
                }
            } while (i >= 0);
        }

        public bool IsConnected
        {
            get { return _telnetConnection != null && _telnetConnection.IsConnected; }
        }        
        #endregion
    }
}
