// Stand-in for the HTML Renderer library's HtmlToolTip (not served): a plain Windows Forms tooltip; the HTML markup of
// its text is shown as it is, not rendered.
using System.Windows.Forms;

namespace System.Drawing.Html
{
	public class HtmlToolTip : ToolTip
	{
	}
}
