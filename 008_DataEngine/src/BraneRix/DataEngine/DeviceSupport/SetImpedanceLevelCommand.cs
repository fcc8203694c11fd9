/*
 * Builds a one-byte device command that carries the hardware impedance level.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Sets B&K Impedance level (programming pins). Normally 0 and 1.
    /// </summary>
    public class SetImpedanceLevelCommand : DeviceCommand
    {
        #region Properties

        public byte ImpedanceLevel { get; set; }


        #endregion
        #region Abstract Member Implementations

        public override int Size
        {
            get
            {
                return 1;
            }
        }

        public override byte Command
        {
            get
            {
                return (byte)DeviceCommandEnum.SET_HW_IMPEDANCE_LEVEL;
            }
        }

        protected override void OnCreateCommand(byte[] buffer)
        {
            // A buffer of any length other than one is left untouched, so the level is written
            // only into a buffer of exactly Size bytes.
            if (buffer.Length != 1) return;
            buffer[0] = (byte)ImpedanceLevel;
        }
        #endregion  
    }
}
