namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface describing one sensor.
    /// </summary>
    public interface ISensor
    {
        /// <summary>
        /// Sensor key used by SensorManager. Must be unique for each sensor!
        /// </summary>
        int Id { get; set; }

        /// <summary>
        ///  Name of sensor - shown in the SensorManager UI.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Label of sensor - shown in channel settings.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Store which category the sensor is in (faster and better for customer interaction).
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// Description of sensor - shown in the SensorManager UI.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// The signal type main type. E.g. EEG. Used for filtering in channel template browsing.
        /// </summary>
        string MainType { get; set; }

        /// <summary>
        /// The signal type sub type. E.g. C3-Ref. Used for filtering in channel template browsing.
        /// </summary>
        string SubType { get; set; }

        /// <summary>
        /// Physical unit of the measured value.
        /// </summary>
        string Unit { get; set; }

        /// <summary>
        /// Check the filter function to be used.
        /// </summary>
        string Function { get; set; }

        /// <summary>
        /// Sampling rate used when nothing else is set.
        /// </summary>
        double DefaultSamplingRate { get; set; }

        /// <summary>
        /// Physical range mapped against the voltage range below for auxiliary input.
        /// </summary>
        double AuxPhysicalMaximum { get; set; }

        double AuxPhysicalMinimum { get; set; }

        double AuxVoltageMaximum { get; set; }

        double AuxVoltageMinimum { get; set; }

        /// <summary>
        /// True for a bipolar sensor.
        /// </summary>
        bool IsBipolar { get; set; }

        /// <summary>
        /// True when impedance can be checked for this sensor.
        /// </summary>
        bool ImpedanceCheck { get; set; }

        /// <summary>
        /// External power value e.g. Resistor value. 
        /// </summary>
        double ExternalPowerValue { get; set; }

        /// <summary>
        /// External power type e.g. None or Resistor.
        /// </summary>
        SensorPowerSourceType ExternalPowerType { get; set; }

        /// <summary>
        /// Is the sensor measuring DC signal. If true a highpass filter will not be used.
        /// </summary>
        bool IsDC { get; set; }

        /// <summary>
        /// Call get if this is a respitory channel, this is necessary to make the "IsBreathingChannel property work for a sensor".
        /// </summary>
        bool IsAuxilary { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is a respiratory sensor channel.
        /// </summary>
        /// <value><c>true</c> if this instance is respiratory; otherwise, <c>false</c>.</value>
        bool IsRespiratory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this sensor is shared between users.
        /// </summary>
        bool IsGlobal { get; set; }

        /// <summary>
        /// Creates a copy of this Sensor
        /// </summary>
        /// <returns>Copy of this Sensor</returns>
        ISensor Clone();

        /// <summary>
        /// Transforms the sensor into an XML string
        /// </summary>
        /// <returns>An XML string</returns>
        string ToXML();

    }

    /// <summary>
    /// Interface for managing sensors.
    /// </summary>
    public interface ISensors
    {
        /// <summary>
        /// Creates a new empty sensor
        /// </summary>
        /// <param name="add">If true the sensor is added to this collections</param>
        /// <returns>A new sensor</returns>
        ISensor CreateNew(bool add);

        /// <summary>
        /// Adds the specified sensor.
        /// </summary>
        /// <param name="sensor">The sensor.</param>
        void Add(ISensor sensor);

        /// <summary>
        /// Removes a sensor
        /// </summary>
        /// <param name="sensor">The sensor to remove</param>
        /// <returns>True if the sensor was found and removed</returns>
        bool Remove(ISensor sensor);

        /// <summary>
        /// Clears all sensors
        /// </summary>
        void Clear();

        /// <summary>
        /// All the sensors in the collection
        /// </summary>
        ISensor[] Items { get; }

        /// <summary>
        /// All the unique category names for all sensors in the collection
        /// </summary>
        string[] Categories { get; }

        /// <summary>
        /// Find the sensor based on the name
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <returns>Matching ISensor object</returns>
        ISensor Find(string name);

        /// <summary>
        /// Find the sensor based on the name
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <returns>Matching ISensor object</returns>
        ISensor Find(SignalType name);

        /// <summary>
        /// Find the sensors for the main type specified
        /// </summary>
        /// <param name="mainType">Maintype to search for</param>
        /// <returns>An array of maching sensors</returns>
        ISensor[] FindForType(string mainType);

        /// <summary>
        /// Find sensors for a category
        /// </summary>
        /// <param name="category">Category to search for</param>
        /// <returns>An array of maching sensors</returns>
        ISensor[] FindForCategory(string category);

        /// <summary>
        /// Persist the sensor collection
        /// </summary>
        void Save();

        /// <summary>
        /// Load the sensor collection
        /// </summary>
        void Load();

    }
}
