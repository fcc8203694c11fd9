namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A two-valued flag that tells whether a device was added or removed.
    /// </summary>
    public enum DeviceAction
    {
        Added,
        Removed    
    }
}
