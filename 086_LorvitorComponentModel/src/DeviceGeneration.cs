namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// The generation of the device
    /// </summary>
    public enum DeviceGeneration
    {
        /// <summary>
        /// The first generation of the devices. These has unique device ids.
        /// </summary>
        First = 1,
        /// <summary>
        /// The second generation of the devices. Most devices do not have a unique ID.
        /// </summary>
        Second = 2,
        /// <summary>
        /// The mini device's first generation, which can't start on belts.
        /// </summary>
        MiniG1 = 3,

        Third = 3,
        LorvitorSASA1 = 4,

        /// <summary>
        /// Set far from the other values so new generations can be added before it.
        /// </summary>
        Unknown = 999
    }
}
