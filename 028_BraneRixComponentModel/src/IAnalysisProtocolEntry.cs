namespace BraneRix.ComponentModel
{
    /// <summary>
    /// One detector reference in a protocol, with its ID and its settings as text or as an object.
    /// </summary>
    public interface IAnalysisProtocolEntry
    {
        string ID { get; }
        string Settings { get; set; }
        void ApplySettings(object settings);
    }
}
