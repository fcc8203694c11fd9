/*
 * Command and state codes for a device session state machine, covering the login, password and PIN
 * challenges and the command exchange. Each enum lists its members once, then gives second names
 * that share the values of the first set, so code using either set of names gets the same numbers.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.StateMachine
{
    /// <summary>
    /// SendCommand is 0 and StartLoginComplete is 9. Because aliases share values, a switch cannot
    /// list both names of one value, and ToString may return either name.
    /// </summary>
    public enum QuadeZotateMachineCommand : uint
    {
        SendCommand,
        CommandResponseReceived,
        FileHeaderReceived,
        LoginPromptReceived,
        PassWordChallengeReceived,
        PinChallengeReceived,
        SupplyPin,
        ResultOk,
        NotAuthenticated,
        StartLoginComplete,
        // the later packet protocol's names for the same steps
        CommandSend = SendCommand,
        CommandExecutionDone = CommandResponseReceived,
        TimeRequested = FileHeaderReceived,
        LoginStatus = LoginPromptReceived,
        RcvPasswordChallenge = PassWordChallengeReceived,
        RcvPinChallenge = PinChallengeReceived,
        ResultDeviceBusy = SupplyPin,
        CommandInformationSend = ResultOk,
        LoginReceived = NotAuthenticated,
        DeviceInformationSend = StartLoginComplete,
    }
    /// <summary>
    /// The aliases do not follow declaration order: AuthenticationResponse is 2 while CheckAccess
    /// is 3.
    /// </summary>
    public enum ProcessState : short
    {
        WaitingForFileHeader,
        WaitingForLoginPrompt,
        WaitingForStartLoginComplete,
        WaitingForPassWordChallenge,
        WaitingForLoginResult,
        WaitingForPinChallengeResponse,
        WaitingForCommandResult,
        WaitingForCommand,
        // the later packet protocol's names for the same states
        Idle = WaitingForFileHeader,
        WaitingForLoginStatus = WaitingForLoginPrompt,
        CheckAccess = WaitingForPassWordChallenge,
        AuthenticationResponse = WaitingForStartLoginComplete,
        HandlePasswordChallenge = WaitingForLoginResult,
        HandlePinChallenge = WaitingForPinChallengeResponse,
        Authenticated = WaitingForCommand,
        CommandResultResponse = WaitingForCommandResult,
    }
}
