/*
 * Plain settable holder for a group's high and low AD values, scale and label; it does no
 * conversion or checking itself.
 */
namespace BraneRix.DataEngine.GarrezoFileFormat
{
    public class GroupHeader
    {
        public GroupHeader()
        {
        }
        /// <summary>
        /// Both AD values are 16-bit, so they are limited to -32768..32767, the width of the
        /// samples in a data block.
        /// </summary>
        private short highAD;
        private short lowAD;
        private double scale;
        private string label;
        public short HighAD
        {
            get
            {
                return highAD;
            }

            set
            {
                highAD = value;
            }
        }

        public short LowAD
        {
            get
            {
                return lowAD;
            }

            set
            {
                lowAD = value;
            }
        }

        public double Scale
        {
            get
            {
                return scale;
            }

            set
            {
                scale = value;
            }
        }

        public string Label
        {
            get
            {
                return label;
            }

            set
            {
                label = value;
            }
        }
    }
}
