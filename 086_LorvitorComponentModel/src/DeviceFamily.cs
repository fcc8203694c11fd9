namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// The device family this device belongs to
    /// </summary>
    public enum DeviceFamily
    {
        /// <summary>
        /// Declaration order sets the values, so Unknown is 5, not zero; new families go after it.
        /// </summary>
        A1,
        A1SAS,
        C1,
        T3,
        ElratroOximeter,
        Unknown,
        TheE4,
        TripleO = TheE4,
        LorvitorSAS = A1SAS
    }
}
