/*
 * Panel with double buffering on, so repaints are drawn off-screen first.
 */
using System.Windows.Forms;

namespace BraneRix.PelmeRel
{
    class DoubleBufferedPanel : Panel
    {
        public DoubleBufferedPanel()
        {
            DoubleBuffered = true;
        }
    }
}
