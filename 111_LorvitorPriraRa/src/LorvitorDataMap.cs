/*
 * Describes one data block found in a file: its id, the stream position of its payload, its size
 * in bytes and its timestamp, as recorded by LorvitorSessionReader2 and later read back through
 * GetRawData.
 */
namespace Lorvitor.PriraRa
{
    public class LorvitorDataMap
    {
        #region long Position
        private long _position;

        public long Position
        {
            get { return _position; }
            set { _position = value; }
        } 
        #endregion

        #region int Size
        private int _size;

        /// <summary>
        /// Counted in bytes, not samples; GetRawData halves it to get the number of 16-bit samples.
        /// </summary>
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        } 
        #endregion

        #region uint TimeStamp
        private uint _timestamp;

        public uint TimeStamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        } 
        #endregion

        #region int ID
        private int _id;

        public int ID
        {
            get { return _id; }
        } 
        #endregion

        public LorvitorDataMap(int id, long position, int size, uint timestamp)
        {
            _id = id;
            _size = size;
            _position = position;
            _timestamp = timestamp;
        }
    }
}
