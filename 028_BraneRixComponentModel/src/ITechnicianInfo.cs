namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Details of the clinician for a recording. Clone gives a copy that can be edited without
    /// changing the original.
    /// </summary>
    public interface ITechnicianInfo
    {
        /// <summary>
        /// Gets or sets the name of the clinician.
        /// </summary>
        string FullName { get; set; }


        /// <summary>
        /// Gets or sets any notes about the clinician (only notes).
        /// </summary>
        string Notes { get; set; }


        /// <summary>
        /// Clones all settings in the technician info object to a new instance.
        /// </summary>
        /// <returns></returns>
        ITechnicianInfo Clone();


        /// <summary>
        /// Saves the properties
        /// </summary>
        /// <param name="data"></param>
        void Save(IData data);


        /// <summary>
        /// Loads the properties
        /// </summary>
        /// <param name="data"></param>
        void Load(IData data);
    }
}
