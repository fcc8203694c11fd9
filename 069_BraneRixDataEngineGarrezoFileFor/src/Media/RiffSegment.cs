/*
 * Plain settable record for one RIFF segment: its offset, data size, file type and RIFF fields,
 * with no parsing or checks of its own.
 */
namespace BraneRix.DataEngine.GarrezoFileFormat.Media
{
    public class RiffSegment
    {
        public RiffSegment()
        {
        }
        /// <summary>
        /// Offset is 64-bit so positions beyond 2 GB fit, while DataSize stays a 32-bit int.
        /// </summary>
        private long offset;
        private int dataSize;
        private int fileType;
        private int fileRiff;
        public long Offset
        {
            get
            {
                return offset;
            }

            set
            {
                offset = value;
            }
        }

        public int DataSize
        {
            get
            {
                return dataSize;
            }

            set
            {
                dataSize = value;
            }
        }

        public int FileType
        {
            get
            {
                return fileType;
            }

            set
            {
                fileType = value;
            }
        }

        public int FileRIFF
        {
            get
            {
                return fileRiff;
            }

            set
            {
                fileRiff = value;
            }
        }
    }
}
