// Written from its callers: RecordingDeviceInfoPage, AnalysisProtocolManager, LogViewerControl):
// a PrintDocument that prints its Text in its Font, as many pages as the text needs.
using System.Drawing;
using System.Drawing.Printing;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// Prints Text line by line inside the page margins; a page that is full hands the rest to the next
    /// page. With no Font set, the default control font is used.
    /// </summary>
    public class MultipadPrintDocument : PrintDocument
    {
        private string[] _lines;
        private int _nextLine;

        public string Text { get; set; }

        public Font Font { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            _lines = (Text ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            _nextLine = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Font font = Font ?? System.Windows.Forms.Control.DefaultFont;
            float lineHeight = font.GetHeight(e.Graphics);
            float y = e.MarginBounds.Top;
            while (_nextLine < _lines.Length && (y + lineHeight <= e.MarginBounds.Bottom || y == e.MarginBounds.Top))
            {
                e.Graphics.DrawString(_lines[_nextLine], font, Brushes.Black, e.MarginBounds.Left, y);
                y += lineHeight;
                _nextLine++;
            }
            e.HasMorePages = _nextLine < _lines.Length;
        }
    }
}
