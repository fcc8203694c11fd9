/*
 * Holds a color with two flags, Selected and HotTrack, that callers set to mark its selection and
 * hover state.
 */
using System.Drawing;

namespace BraneRix.SignalSheets.Controls
{
    class SelectableColor
    {
        private Color _color;
        private bool _selected;
        private bool _hotTrack;

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public bool HotTrack
        {
            get { return _hotTrack; }
            set { _hotTrack = value; }
        }

        /// <summary>
        /// Only the color is set here; both flags start out false.
        /// </summary>
        public SelectableColor(Color color)
        {
            _color = color;
        }
    }
}
