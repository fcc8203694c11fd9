// SplitterX (the older docking's ContentPanel puts one between split contents): the splitter
// the user drags to share a ContentPanel between its two docked contents.
using System.Windows.Forms;

namespace Docking
{
    internal class SplitterX : Splitter
    {
    }
}
