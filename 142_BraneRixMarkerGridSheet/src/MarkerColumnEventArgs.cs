/*
 * Event data that pairs a MarkerColumn with an integer index, both fixed at construction and
 * exposed read-only; neither value is checked, so a null column or a negative index passes
 * through.
 */
using System;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerColumnEventArgs : EventArgs
    {
        private readonly MarkerColumn _column;
        private readonly int _index;

        public MarkerColumnEventArgs(MarkerColumn column, int index)
            : base()
        {
            _column     = column;
            _index      = index;  
        }

        public MarkerColumn Column
        {
            get { return _column; }
        }

        public int Index
        {
            get { return _index; }
        }
    }
}
