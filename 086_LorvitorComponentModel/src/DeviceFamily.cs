namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// The device family this device belongs to
    /// </summary>
    public enum DeviceFamily
    {
        /// <summary>
        /// Declaration order sets the values, so Unknown is the last member, not zero.
        /// </summary>
        A1,
        A1SAS,
        C1,
        T3,
        ElratroOximeter,
        Unknown
    }
}
