namespace Transitions
{
	using System;

    /// <summary>
    /// Interface used to identify a managed type that could be use in some between type
    /// </summary>
    public interface IManagedType
    {
        /// <summary>
        /// Gets a type
        /// </summary>
        Type getManagedType();
        
        /// <summary>
        /// Copies an object
        /// </summary>
        /// <param name="o">An object to copy</param>
        object copy(object o);
        
        /// <summary>
        /// Gets an intermediate object value between the start and the end
        /// </summary>
        /// <param name="start">The start object</param>
        /// <param name="end">The end object</param>
        /// <param name="dPercentage">The value of the double percentage</param>
        object getIntermediateValue(object start, object end, double dPercentage);
    }
}
