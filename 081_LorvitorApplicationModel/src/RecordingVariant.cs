namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// The members take implicit values, SAS = 0 and Other = 1.
    /// </summary>
    public enum RecordingVariant
    {
        SAS,
        Other,
        Byte, Lorvitor // names 151's SignalSheet uses (a recording with all the byte device's signal types, or not)
    }
}
