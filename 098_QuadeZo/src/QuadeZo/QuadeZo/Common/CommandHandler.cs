/*
 * Drives a device session over a packet protocol. AddPacket feeds incoming packets into a
 * table-driven state machine that runs the login handshake: start login, then the password
 * challenge, then the pin challenge. Once authenticated, ProcessCommand sends commands. Each
 * outgoing command gets a rolling key and stays in a pending list until a command result with the
 * same key arrives. Results leave through events: SendPacketToDevice carries packets out,
 * StateUpdate reports a lost connection and pin requests, and two file events report upload and
 * download outcomes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using log4net;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.DeviceSupport.Common;
using BraneRix.DataEngine.DeviceSupport.Common.Events;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;
using BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands;
using BraneRix.DataEngine.DeviceSupport.Common.StateMachine;


namespace QuadeZo.QuadeZo.Common
{
    public class CommandHandler
    {
        #region Private fields
        /// <summary>
        /// Raised from ProcessCommandResult for results of put-file and get-file commands, while
        /// the pending-list lock is held.
        /// </summary>
        public event EventHandler<FileChunkUploadRequestEventArgs> FileChunkUploadRequestedResponse;

        public event EventHandler<FileDownloadRequestEventArgs> FileDownloadRequestedResponse;

        public event EventHandler StateUpdate;

        /// <summary>
        /// Outgoing packets leave the class only through this event.
        /// </summary>
        public event EventHandler<LorvitorCommandArgs> SendPacketToDevice;

        private static readonly ILog _Logger = LogManager.GetLogger(typeof(CommandHandler));

        /// <summary>
        /// Commands sent and still awaiting a result, in send order. Enqueue adds them,
        /// ProcessCommandResult removes them by key, and every access takes _commandsSentLock.
        /// </summary>
        private readonly IList<LorvitorPacketCommand> _commandsSent = new List<LorvitorPacketCommand>();

        private readonly object _commandsSentLock = new object();
        /// <summary>
        /// Vendor id and key used to build the start-login and password-challenge responses.
        /// HandleVendorInfo replaces both when the device reports an encoding for which a decrypter
        /// is found.
        /// </summary>
        private string _vendorId = "HYG";
        private byte[] _vendorKey = new byte[8];
        /// <summary>
        /// The latest challenges, stored by AddPacket and read later by the transition actions that
        /// answer them.
        /// </summary>
        private LorvitorPacketPasswordChallenge _currentPasswordChallenge;
        private LorvitorPacketPinChallenge _currentPinChallenge;
        private string _currentPin;
        private StateMachine _fsm;
        private IDataDecrypter _dataDecrypter;
        private DateTime _lastSentCommandTime;
        /// <summary>
        /// Source of command keys, kept between 0 and 255 by IncrementPackageCounter and not reset
        /// by ResetAuthenticationStateMachine.
        /// </summary>
        private int _packageCounter;
        private bool _playback;
        private bool _isAuthenticated;

        /// <summary>
        ///     This property defines how long to wait for a device to respond to a command
        /// </summary>
        private TimeSpan _commandResponseWaitTime = TimeSpan.FromSeconds(45);

        /// <summary>
        /// Holds the UTC time at which the current command moved the machine into
        /// CommandResultResponse, or DateTime.MinValue when none is pending. Any command result,
        /// CommandExecutionDone and a reset all clear it.
        /// </summary>
        public DateTime LastSentCommandTime
        {
            get { return _lastSentCommandTime; }
            private set { _lastSentCommandTime = value; }
        }

        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
            private set { _isAuthenticated = value; }
        }

        /// <summary>
        /// Only CommandExecutionDone leads out of this state in the transition table.
        /// </summary>
        public bool IsWaitingForResponse => _fsm.CurrentState == ProcessState.CommandResultResponse;

        public TimeSpan CommandResponseWaitTime
        {
            get { return _commandResponseWaitTime; }
            set { _commandResponseWaitTime = value; }
        }

        #endregion

        public CommandHandler(string pin, bool isReplaying)
        {
            // The machine is built first, so it starts in Idle, and the handshake begins only when
            // the device sends a Time packet.
            SetupStateMachine();
            IsAuthenticated = false;
            _currentPin = pin;
            _playback = isReplaying;
        }

        #region File upload methods and state machine fields


        public void ProcessCommand(LorvitorPacketCommand command)
        {
            // IsAuthenticated becomes true only after a successful login command result, so a
            // command issued before the handshake finishes throws.
            if (!IsAuthenticated)
            {
                throw new AuthenticationException();
            }

            // Enqueue assigns the key that the device's result has to echo back.
            var packet = Enqueue(command);

            // Set state to Command sent
            SetFsmState(QuadeZotateMachineCommand.CommandSend);
            // The state moves before the packet goes out, so the send time is stamped and the
            // machine is waiting in CommandResultResponse before any result can come back. The
            // table accepts CommandSend only from Authenticated, so a second command sent while
            // one is pending has no transition.
            SendPacket(packet);
        }

        /// <summary>
        /// Processes a packet received from a device and updates the state machine
        /// </summary>
        public void AddPacket(LorvitorPacket packet)
        {
            // Packet types not listed here are ignored.
            switch ((LorvitorPacketType)packet.PacketType)
            {
                case LorvitorPacketType.Time:
                    _Logger.Info("Time requested, perform auto record schedule update");
                    // This command is listed only from Idle, where it leads to
                    // WaitingForLoginStatus.
                    SetFsmState(QuadeZotateMachineCommand.TimeRequested);
                    break;

                case LorvitorPacketType.LoginStatus:
                    _Logger.Debug("Login status received, authenticate.");
                    // Any login status clears authentication before the move. From
                    // WaitingForLoginStatus the move to CheckAccess sends the start-login command.
                    IsAuthenticated = false;

                    SetFsmState(QuadeZotateMachineCommand.LoginStatus);
                    break;

                case LorvitorPacketType.PasswordChallenge:
                    _Logger.Debug("Received password challenge for legacy login command setting command queue.");
                    // Kept for AuthenticatePasswordChallenge, which the table runs on a later
                    // DeviceInformationSend, not on this move.
                    _currentPasswordChallenge = (LorvitorPacketPasswordChallenge) packet;
                    SetFsmState(QuadeZotateMachineCommand.RcvPasswordChallenge);
                    break;

                case LorvitorPacketType.PinChallenge:
                    _Logger.Debug("Received Pin challenge for login command setting command queue.");
                    // Kept for AuthenticatePinChallenge, which runs when a busy result arrives in
                    // HandlePinChallenge.
                    _currentPinChallenge = (LorvitorPacketPinChallenge) packet;
                    SetFsmState(QuadeZotateMachineCommand.RcvPinChallenge);
                    break;

                case LorvitorPacketType.CommandResult:
                    ProcessCommandResult((LorvitorPacketCommandResult) packet);

                    break;
                case LorvitorPacketType.VendorInfo:
                    _Logger.Debug("Received vendor information.");
                    // The as-cast yields null for a packet of another class, and HandleVendorInfo
                    // ignores null.
                    HandleVendorInfo(packet as LorvitorPacketVendorInfo);
                    break;
            }
        }

        /// <summary>
        /// Every transition goes through here. A failed move of either kind is reported as a lost
        /// connection instead of being thrown to AddPacket or ProcessCommand.
        /// </summary>
        private void SetFsmState(QuadeZotateMachineCommand command)
        {
            // Try to move the machine to the new state
            try
            {
                _fsm.MoveNext(command);
            }
            catch (InvalidStateException)
            {
                _Logger.Info("Device is most likely disconnected, unable to move to HandleError state.");
                OnConnectionLost();
            }
            catch (Exception ex)
            {
                _Logger.Error("Unable to move state machine to HandleError state", ex);
                OnConnectionLost();
            }
        }

        /// <summary>
        /// Matches a result to its pending command by key and chooses the state move. The cases are
        /// login success, capabilities success, busy (1), authentication required (-5) and a
        /// matching key; anything else is treated as a lost connection. All of it, including
        /// raising the events, runs while _commandsSentLock is held.
        /// </summary>
        private void ProcessCommandResult(LorvitorPacketCommandResult commandResult)
        {
            LorvitorPacketCommand commandSent;
            lock (_commandsSentLock)
            {
                // Keys wrap at 256, so the first pending command carrying this key is the one
                // taken.
                commandSent = (from q in _commandsSent where q.Key == commandResult.Key select q).FirstOrDefault();

                if (commandSent != null)
                {
                    _commandsSent.Remove(commandSent);
                }
                else
                {
                    // Without a key match, the newest pending command is used only for the file
                    // events and the log, and it stays in the list. Its key differs, so the result
                    // ends in the last branch unless it is 1 or -5. Example: with pending keys 3
                    // and 4, a non-login result with key 7 and result 0 picks key 4 and raises
                    // connection lost.
                    commandSent = _commandsSent.LastOrDefault();
                }

                // Any result counts as a response, so the send time clears even for busy or
                // unmatched results.
                ResetLastSentCommandTime();

                if (commandResult.Result == 0)
                {
                    // A successful login or auth-login result ends the handshake. Authentication
                    // is set before the move to Authenticated, and the early return skips the file
                    // events and key checks below.
                    if (commandResult.Command == (uint) LorvitorCommand.LoginCmd ||
                        commandResult.Command == (uint) LorvitorCommand.AuthLoginCmd)
                    {
                        IsAuthenticated = true;
                        _Logger.Debug("Authentication successful, sending device information request to the device.");
                        SetFsmState(QuadeZotateMachineCommand.CommandInformationSend);

                        return;
                    }
                }

                // Success here drives DeviceInformationSend, which only from
                // AuthenticationResponse has an entry, sending the password-challenge response.
                if (commandResult.Result == 0 && commandResult.Command == (uint) LorvitorCommand.GetCapabilitiesCmd)
                {
                    _Logger.Debug("Device information was retreived");
                    SetFsmState(QuadeZotateMachineCommand.DeviceInformationSend);
                }
                else
                {

                    // File events fire for every other result of a put or get command, busy and
                    // error codes included, with the code passed along. The last upload argument
                    // says whether the chunk that was sent had no data.
                    if (commandSent != null && commandSent.Command == (uint) LorvitorCommand.PutFileCmd)
                    {
                        var fileChunkUploadCommand = (LorvitorPacketCommandPutFile) commandSent;
                        if (FileChunkUploadRequestedResponse != null)
                        {
                            FileChunkUploadRequestedResponse.Invoke(this,
                                new FileChunkUploadRequestEventArgs(fileChunkUploadCommand.Filename, fileChunkUploadCommand.ChunkNo,
                                    commandResult.Result, fileChunkUploadCommand.Data.Length == 0));
                        }
                    }

                    if (commandSent != null && commandSent.Command == (uint) LorvitorCommand.GetFileCmd && FileDownloadRequestedResponse != null)
                    {
                        FileDownloadRequestedResponse.Invoke(this, 
                            new FileDownloadRequestEventArgs(((LorvitorPacketCommandGetFile)commandSent).Filename, commandResult.Result));
                    }

                    // Busy has a transition only from HandlePinChallenge, where it answers the
                    // stored pin challenge and stays in that state.
                    if (commandResult.Result == 1)
                    {
                        _Logger.Debug("Device is busy continue waiting for result");

                        SetFsmState(QuadeZotateMachineCommand.ResultDeviceBusy);
                    }
                    else if (commandResult.Result == -5)
                    {
                        // This leads back to WaitingForLoginStatus from either challenge state;
                        // from HandlePinChallenge it also raises the authentication-failed pin
                        // request.
                        _Logger.Debug("Authentication is required to execute command");
                        
                        SetFsmState(QuadeZotateMachineCommand.LoginReceived);
                    }
                    else if (commandSent != null && commandResult.Key == commandSent.Key)
                    {
                        if (commandResult.Command != (uint) LorvitorCommand.KeepAliveCmd)
                        {
                            _Logger.DebugFormat("Command with key {0} executed, moving state machine to normal processing mode", commandResult.Key);
                        }

                        SetFsmState(QuadeZotateMachineCommand.CommandExecutionDone);
                    }
                    else
                    {
                        // Playback only hides the log; an unmatched result still raises connection
                        // lost.
                        if (!_playback)
                        {
                            _Logger.DebugFormat("Unexpected/Unkown/Not matching key received: {0} vs {1}", commandSent?.Key,
                                commandResult.Key);
                        }
                    
                        OnConnectionLost();
                    }
                }
            }
        }

        /// <summary>
        /// Action of the LoginStatus transition. It reads the vendor id at that moment, so vendor
        /// info takes effect only if it arrives before this.
        /// </summary>
        private void AuthenticateLogin()
        {
            var packetStartLogin = new LorvitorPacketCommandStartLogin(_vendorId);
            var packet = Enqueue(packetStartLogin);
            SendPacket(packet);
        }

        private void AuthenticatePasswordChallenge()
        {
            _Logger.Debug("Starting password challenge response processing");
            // Does nothing when no password challenge has been received, leaving the machine in
            // HandlePasswordChallenge without sending anything.
            if (_currentPasswordChallenge != null)
            {
                var commandPasswordResponse =
                    new LorvitorPacketCommandPasswordChallengeResponse(
                        LorvitorPacketCommandPasswordChallengeResponse.CalculatePasswordChallengeResponse(
                            _currentPasswordChallenge.Challenge, _vendorId, _vendorKey));

                var packet = Enqueue(commandPasswordResponse);
                SendPacket(packet);
            }
        }

        /// <summary>
        ///     Perform authentication
        /// </summary>
        private void AuthenticatePinChallenge()
        {
            _Logger.Debug("Starting Pin challenge response processing");
            // The response is computed from the stored challenge and the current pin, so a SetPin
            // call before a busy result changes what gets sent.
            if (_currentPinChallenge != null)
            {
                var commandPinResponse =
                    new LorvitorPacketCommandPinChallengeResponse(
                        LorvitorPacketCommandPinChallengeResponse.CalculateChallengeResponse(_currentPinChallenge.Challenge,
                            _currentPin));

                var packet = Enqueue(commandPinResponse);
                SendPacket(packet);
            }
        }

        private void SetLastSentCommandTimeNow()
        {
            // Run by the CommandSend transition and stored in UTC.
            LastSentCommandTime = DateTime.UtcNow;
        }

        private void ResetLastSentCommandTime()
        {
            LastSentCommandTime = DateTime.MinValue;
        }

        private void SendPacket(LorvitorPacketCommand command)
        {
            // Without a subscriber the packet is not sent, yet it stays pending in _commandsSent,
            // so HasUnhandledCommand stays true.
            if (SendPacketToDevice != null)
            {
                // Keep-alive commands are left out of the log.
                if (command.Command != (uint) LorvitorCommand.KeepAliveCmd)
                {
                    _Logger.Debug(string.Format("Enqueue command {0}", command));
                }

                SendPacketToDevice.Invoke(this, new LorvitorCommandArgs(command));
            }
        }

        /// <summary>
        /// Returns to Idle with no pending commands and no send time. The packet counter and the
        /// vendor id and key are kept, so new keys continue from where they were.
        /// </summary>
        public void ResetAuthenticationStateMachine()
        {
            IsAuthenticated = false;

            ResetLastSentCommandTime();
            SetupStateMachine();

            lock (_commandsSentLock)
            {
                _commandsSent.Clear();
            }
        }

        /// <summary>
        /// A null command passes through with no key and nothing added.
        /// </summary>
        private LorvitorPacketCommand Enqueue(LorvitorPacketCommand command)
        {
            if (command != null)
            {
                IncrementPackageCounter();
                // The key is set before adding, so the pending entry and the sent packet carry the
                // same value.
                command.Key = _packageCounter;

                lock (_commandsSentLock)
                {
                    _commandsSent.Add(command);
                }
            }

            return command;
        }

        private void IncrementPackageCounter()
        {
            // Pre-increment, then wrap: 0 gives 1, 254 gives 255 and 255 gives 0. The first key
            // after construction is therefore 1, and keys repeat every 256 commands.
            _packageCounter = ++_packageCounter%256;
        }

        /// <summary>
        ///     Raise event that we have lost connection to the device
        /// </summary>
        private void OnConnectionLost()
        {
            // Lost connection and pin requests share StateUpdate, and subscribers tell them apart
            // by the type of the event args.
            if (StateUpdate != null)
            {
                StateUpdate(this, new ConnectionLostEventArgs());
            }
        }

        /// <summary>
        ///     Raise event that we are authenticated
        /// </summary>
        private void OnAuthenticated()
        {
            // Runs as the action of both transitions into Authenticated.
            OnPinUpdateRequest(true, false);
        }

        /// <summary>
        ///     Raise event that we failed authentication
        /// </summary>
        private void OnAuthenticationFailed()
        {
            // Runs only on LoginReceived from HandlePinChallenge; the same command from
            // HandlePasswordChallenge raises nothing.
            OnPinUpdateRequest(false, true);
        }

        /// <summary>
        ///     Raise event to ask for pin update
        /// </summary>
        /// <param name="showPinPad"></param>
        /// <param name="showError"></param>
        private void OnPinUpdateRequest(bool showPinPad, bool showError)
        {
            if (StateUpdate != null)
            {
                StateUpdate(this, new PinUpdateArgs(showPinPad, showError));
            }
        }

        /// <summary>
        /// Configure the state machine
        /// </summary>
        private void SetupStateMachine()
        {
            // Each entry maps a state and a command to the next state and an optional action;
            // pairs not listed have no transition. Login trace: Idle, then Time to
            // WaitingForLoginStatus, then login status to CheckAccess (start login sent), then
            // password challenge to AuthenticationResponse, then capabilities success to
            // HandlePasswordChallenge (response sent), then pin challenge to HandlePinChallenge,
            // then busy (pin response sent), then login success to Authenticated.
            var transitions = new Dictionary<StateTransition, TransitionResult>
            {
                {
                    new StateTransition(ProcessState.Idle, QuadeZotateMachineCommand.TimeRequested),
                    new TransitionResult(ProcessState.WaitingForLoginStatus, null)
                },
                {
                    new StateTransition(ProcessState.WaitingForLoginStatus, QuadeZotateMachineCommand.LoginStatus),
                    new TransitionResult(ProcessState.CheckAccess, AuthenticateLogin)
                },
                {
                    new StateTransition(ProcessState.CheckAccess,
                        QuadeZotateMachineCommand.RcvPasswordChallenge),
                    new TransitionResult(ProcessState.AuthenticationResponse, null)
                },
                {
                    new StateTransition(ProcessState.AuthenticationResponse,
                        QuadeZotateMachineCommand.DeviceInformationSend),
                    new TransitionResult(ProcessState.HandlePasswordChallenge, AuthenticatePasswordChallenge)
                },
                {
                    new StateTransition(ProcessState.HandlePasswordChallenge,
                        QuadeZotateMachineCommand.RcvPinChallenge),
                    new TransitionResult(ProcessState.HandlePinChallenge, null)
                },
                {
                    new StateTransition(ProcessState.HandlePinChallenge, QuadeZotateMachineCommand.ResultDeviceBusy),
                    new TransitionResult(ProcessState.HandlePinChallenge, AuthenticatePinChallenge)
                },
                {
                    new StateTransition(ProcessState.HandlePasswordChallenge, QuadeZotateMachineCommand.CommandInformationSend),
                    new TransitionResult(ProcessState.Authenticated, OnAuthenticated)
                },
                {
                    new StateTransition(ProcessState.HandlePinChallenge, QuadeZotateMachineCommand.CommandInformationSend),
                    new TransitionResult(ProcessState.Authenticated, OnAuthenticated)
                },
                {
                    new StateTransition(ProcessState.HandlePasswordChallenge, QuadeZotateMachineCommand.LoginReceived),
                    new TransitionResult(ProcessState.WaitingForLoginStatus, null)
                },
                {
                    new StateTransition(ProcessState.HandlePinChallenge, QuadeZotateMachineCommand.LoginReceived),
                    new TransitionResult(ProcessState.WaitingForLoginStatus, OnAuthenticationFailed)
                },
                {
                    new StateTransition(ProcessState.Authenticated, QuadeZotateMachineCommand.CommandSend),
                    new TransitionResult(ProcessState.CommandResultResponse, SetLastSentCommandTimeNow)
                },
                {
                    new StateTransition(ProcessState.CommandResultResponse, QuadeZotateMachineCommand.CommandExecutionDone),
                    new TransitionResult(ProcessState.Authenticated, ResetLastSentCommandTime)
                }
            };

            // A new machine replaces the old one, so calling this again also throws away the
            // current state.
            _fsm = new StateMachine(transitions, ProcessState.Idle);
        }

        private void HandleVendorInfo(LorvitorPacketVendorInfo vendorInfo)
        {
            if (vendorInfo != null)
            {
                // With no encoding, or when no decrypter is found, the earlier vendor id and key
                // stay in use.
                if (vendorInfo.EncodingId != LorvitorPacketVendorInfoEncoding.NoEncodingId)
                {
                    _dataDecrypter = DataDecryptors.GetDecrypter("Lorvitor", vendorInfo.VendorLicenceId, (int) vendorInfo.EncodingId);
                    if (_dataDecrypter != null)
                    {
                        _vendorId = _dataDecrypter.VendorId;
                        _vendorKey = _dataDecrypter.Key;
                    }
                }
            }
        }

        /// <summary>
        /// Takes effect at the next pin-challenge response; a response already sent is not sent
        /// again.
        /// </summary>
        public void SetPin(string pin)
        {
            _currentPin = pin;
        }

        public bool HasUnhandledCommand
        {
            get
            {
                lock (_commandsSentLock)
                {
                    // True while any sent command has not been matched by a result; a result
                    // without a key match removes nothing.
                    return _commandsSent.Any();
                }
            }
        }
    }

    #endregion
}
