/*
 * Sends queued device commands one at a time and pairs each with its result. AddCommand gives
 * every command a one-byte key and appends it to a queue. ProcessCommands must be called
 * repeatedly: each call first expires the active command after 20 seconds without an answer, then,
 * if nothing is active, takes the next command and raises SendCommand. ProcessResponse matches a
 * CommandResultPackage to the active command by key, raises CommandHandled and puts a failed
 * command back at the front while retries remain. The queue, activeCommand and the stopwatch are
 * the state these methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
namespace BraneRix.DataEngine.DeviceSupport
{
    public class LorvitorDeviceCommandManager
    {

        #region DeviceCommandEventArgs

        /// <summary>
        /// Handlers receive the manager's own command object, so changes they make to it are seen
        /// by the manager; assigning Command replaces only this argument's reference.
        /// </summary>
        public class DeviceCommandEventArgs : EventArgs
        {
            #region Fields

            private DeviceCommand command;

            #endregion

            #region Constructors

            public DeviceCommandEventArgs(DeviceCommand command)
            {
                Command = command;
            }

            #endregion

            #region Properties

            public DeviceCommand Command
            {
                get { return command; }
                set { command = value; }
            }

            #endregion
        }

        #endregion

        #region Fields

        /// <summary>
        /// Byte counter for keys: in the default unchecked context it wraps from 255 to 0, so the
        /// 257th command added gets the same key as the first.
        /// </summary>
        byte nextKey = 0;
        /// <summary>
        /// A linked list, so retried commands can be pushed to the front while new ones go to the
        /// back.
        /// </summary>
        LinkedList<DeviceCommand> commandQueue = new LinkedList<DeviceCommand>();
        /// <summary>
        /// At most one command is in flight; null means nothing is awaiting a response and the next
        /// ProcessCommands call may send.
        /// </summary>
        DeviceCommand activeCommand = null;
        /// <summary>
        /// Restarted on each send; its elapsed time only matters while activeCommand is set.
        /// </summary>
        Stopwatch timeoutWatch = new Stopwatch();

        #endregion

        #region Constructors

        public LorvitorDeviceCommandManager()
        {

        }

        #endregion

        #region Events
        EventHandler<DeviceCommandEventArgs> sendCommandHandler;

        /// <summary>
        /// Subscribe and unsubscribe without a lock: the new delegate is built from a snapshot and
        /// stored only if the field still holds that snapshot. CommandHandled and CommandTimeout
        /// below use the same loop.
        /// </summary>
        public event EventHandler<DeviceCommandEventArgs> SendCommand
        {
            add
            {
                EventHandler<DeviceCommandEventArgs> handler2;
                EventHandler<DeviceCommandEventArgs> handler = this.sendCommandHandler;
                do
                {
                    handler2 = handler;
                    EventHandler<DeviceCommandEventArgs> handler3 = (EventHandler<DeviceCommandEventArgs>)Delegate.Combine(handler2, value);
                    // CompareExchange returns the value it found; if another thread changed the
                    // field in between, the loop rebuilds from that newer value.
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<DeviceCommandEventArgs>>(ref this.sendCommandHandler, handler3, handler2);
                }
                while (handler != handler2);
            }

            remove
            {
                EventHandler<DeviceCommandEventArgs> handler2;
                EventHandler<DeviceCommandEventArgs> handler = this.sendCommandHandler;
                do
                {
                    handler2 = handler;
                    EventHandler<DeviceCommandEventArgs> handler3 = (EventHandler<DeviceCommandEventArgs>)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<DeviceCommandEventArgs>>(ref this.sendCommandHandler, handler3, handler2);

                }
                while (handler != handler2);
            }
        }

        EventHandler<DeviceCommandEventArgs> commandHandledHandler;

        public event EventHandler<DeviceCommandEventArgs> CommandHandled
        {
            add
            {
                EventHandler<DeviceCommandEventArgs> handler2;
                EventHandler<DeviceCommandEventArgs> handler = this.commandHandledHandler;
                do
                {
                    handler2 = handler;
                    EventHandler<DeviceCommandEventArgs> handler3 = (EventHandler<DeviceCommandEventArgs>)Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<DeviceCommandEventArgs>>(ref this.commandHandledHandler, handler3, handler2);
                }
                while (handler != handler2);
            }

            remove
            {
                EventHandler<DeviceCommandEventArgs> handler2;
                EventHandler<DeviceCommandEventArgs> handler = this.commandHandledHandler;
                do
                {
                    handler2 = handler;
                    EventHandler<DeviceCommandEventArgs> handler3 = (EventHandler<DeviceCommandEventArgs>)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<DeviceCommandEventArgs>>(ref this.commandHandledHandler, handler3, handler2);

                }
                while (handler != handler2);
            }
        }

        EventHandler<DeviceCommandEventArgs> commandTimeoutHandler;

        public event EventHandler<DeviceCommandEventArgs> CommandTimeout
        {
            add
            {
                EventHandler<DeviceCommandEventArgs> handler2;
                EventHandler<DeviceCommandEventArgs> handler = this.commandTimeoutHandler;
                do
                {
                    handler2 = handler;
                    EventHandler<DeviceCommandEventArgs> handler3 = (EventHandler<DeviceCommandEventArgs>)Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<DeviceCommandEventArgs>>(ref this.commandTimeoutHandler, handler3, handler2);
                }
                while (handler != handler2);
            }

            remove
            {
                EventHandler<DeviceCommandEventArgs> handler2;
                EventHandler<DeviceCommandEventArgs> handler = this.commandTimeoutHandler;
                do
                {
                    handler2 = handler;
                    EventHandler<DeviceCommandEventArgs> handler3 = (EventHandler<DeviceCommandEventArgs>)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<DeviceCommandEventArgs>>(ref this.commandTimeoutHandler, handler3, handler2);

                }
                while (handler != handler2);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Overwrites any key the command already has; a null command throws when the key is set.
        /// </summary>
        public void AddCommand(DeviceCommand command)
        {
            command.Key = nextKey++;
            commandQueue.AddLast(command);
        }

        /// <summary>
        /// Keys follow the enumeration order, so the commands are sent in that order too.
        /// </summary>
        public void AddCommands(IEnumerable<DeviceCommand> commands)
        {
            foreach (DeviceCommand command in commands)
            {
                AddCommand(command);
            }
        }

        /// <summary>
        /// The timeout check comes first so that a slot freed by a timeout is refilled by the same
        /// call. A timed-out command is dropped without regard to its RepeatCount.
        /// </summary>
        public void ProcessCommands()
        {
            // The comparison is strict: at exactly 20000 ms the command is still waiting.
            if ((activeCommand != null) && (timeoutWatch.ElapsedMilliseconds > 20000))
            {
                // Command timeout

                if (commandTimeoutHandler != null)
                {
                    commandTimeoutHandler(this, new DeviceCommandEventArgs(activeCommand));
                }

                activeCommand = null;
            }

            if ((activeCommand == null) && (commandQueue.Count > 0))
            {
                // Once the command is taken off the queue, its result can only arrive through
                // ProcessResponse.
                activeCommand = commandQueue.First();
                commandQueue.RemoveFirst();

                // Send next command
                if (sendCommandHandler != null)
                {
                    sendCommandHandler(this, new DeviceCommandEventArgs(activeCommand));
                }

                // The restart comes after the handlers run, so time spent sending is not counted.
                // If a handler throws, activeCommand stays set and the watch keeps its old time.
                timeoutWatch.Restart();
            }
        }

        public void ActiveCommandTimeout()
        {

        }

        #endregion

        #region ProcessResponse

        /// <summary>
        /// Results that arrive while nothing is active, results of other package types, and results
        /// whose key differs from the active command's (for example, a late answer to a timed-out
        /// command) are ignored.
        /// </summary>
        public void ProcessResponse(DataPackage package)
        {
            if ((activeCommand == null) || !(package is CommandResultPackage))
            {
                return;
            }

            CommandResultPackage response = package as CommandResultPackage;

            if (activeCommand.Key != response.Key)
            {
                return;
            }

            // Confirmed
            if (commandHandledHandler != null)
            {
                // Raised before the result code is checked, so it fires for failed commands as
                // well.
                commandHandledHandler(this, new DeviceCommandEventArgs(activeCommand));
            }

            // Check return code
            if (response.Result != LorvitorDeviceConstants.REC_COMMAND_RESULT_OK)
            {
                // Error repeat
                if (activeCommand.RepeatCount < activeCommand.MaxRepeatCount)
                {
                    activeCommand.RepeatCount++;
                    commandQueue.AddFirst(activeCommand);
                }
            }

            // Send another
            activeCommand = null;
        }
        #endregion

        #region Reset

        /// <summary>
        /// Neither nextKey nor the stopwatch is reset; a result that arrives later for the dropped
        /// command is ignored because nothing is active.
        /// </summary>
        public void Reset()
        {
            commandQueue.Clear();
            activeCommand = null;
        }

        /// <summary>
        /// True only when the queue is empty and no command is awaiting its result.
        /// </summary>
        public bool IsFinished()
        {
            if ((commandQueue.Count > 0) || (activeCommand != null))
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
