/*
 * Event data for a scroll move, given as a long difference per axis rather than absolute
 * positions.
 */
namespace Lorvitor.ApplicationModel
{
    public class ScrollOffsetArgs : System.EventArgs
    {
        private long _xDiff;
        private long _yDiff;

        public ScrollOffsetArgs(long xDiff, long yDiff)
        {
            _xDiff = xDiff;
            _yDiff = yDiff;
        }

        public long XDiff { get { return _xDiff; } }
        public long YDiff { get { return _yDiff; } }
    }
}
