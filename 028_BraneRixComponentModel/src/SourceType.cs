namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Enumerated type specifying the type of signal (derived or raw).
    /// </summary>
    public enum SourceType
    {
        /// <summary>Raw</summary>
        Raw = 1,

        /// <summary>Parameters</summary>
        Parameters = 2,

        /// <summary>Filter</summary>
        Filter = 3,

        /// <summary>Rereference</summary>
        Rereference = 4,

        /// <summary>Transformation</summary>
        Transform = 5,

        /// <summary>Epoch</summary>
        Epoch = 6,

        /// <summary>Epoch3D</summary>
        Epoch3D = 7,

        /// <summary>UniPolarRaw</summary>
        UniPolarRaw = 8,

        /// <summary>Impedance</summary>
        Impedance = 9,
        CapBank, Voltage, EMS,
        Ecg, DerivedSignal
    }
}
