namespace QuadeZo.ObtaVo {
    // Status of configuration of TrackIt EDF from EDF Packets received from that device
    public enum ConfigurationStatus
    {
        NotStarted = 0,
        Configuring = 1,
        ConfigurationWasInvalid = 2,
        Success = 3,
        /// <summary>
        /// Finished is an alias of Success, so both compare equal.
        /// </summary>
        Finished = Success,
        Valid = Success, Invalid = ConfigurationWasInvalid,
    };
}
