namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Interface for objects that should receive input parameters from another object
    /// </summary>
    public interface IReceiveInputParameters
    {
        /// <summary>
        /// A set-only property: the receiver is handed the parameter set to use.
        /// </summary>
        IParameters Parameters { set; }        
    }
}
