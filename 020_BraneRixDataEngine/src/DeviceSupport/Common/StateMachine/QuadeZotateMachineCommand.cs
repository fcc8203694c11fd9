namespace BraneRix.DataEngine.DeviceSupport.Common.StateMachine
{
    /// <summary>
    /// Events that drive the device login and command state machine.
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
    }
    /// <summary>
    /// Which reply the state machine is waiting for next.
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
    }
}
