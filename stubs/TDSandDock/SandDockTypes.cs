// Stand-in for TD.SandDock (not served here): only the members that built code calls. It draws plain
// WinForms tabs; the real library's renderers and docking are not reproduced.
using System.Drawing;
using System.Windows.Forms;
using TD.SandDock.Rendering;

namespace TD.SandDock
{
    /// <summary>Stand-in: a tab strip control holding TabPage controls.</summary>
    public class TabControl : Control
    {
        public TD.SandDock.Rendering.BorderStyle BorderStyle { get; set; }
        public RendererBase Renderer { get; set; }
    }

    /// <summary>Stand-in: one page of a TabControl.</summary>
    public class TabPage : Panel
    {
    }
}

namespace TD.SandDock.Rendering
{
    /// <summary>Stand-in: the border a TabControl draws.</summary>
    public enum BorderStyle
    {
        None,
        NoBorder
    }

    /// <summary>Stand-in: which tabs show their text.</summary>
    public enum TabTextDisplayMode
    {
        SelectedTab,
        AllTabs
    }

    /// <summary>Stand-in: base of the SandDock renderers.</summary>
    public abstract class RendererBase
    {
        protected virtual TabTextDisplayMode TabTextDisplay => TabTextDisplayMode.SelectedTab;
        protected virtual int DocumentTabStripSize => 19;
        protected virtual int DocumentTabExtra => 0;
        public virtual Size TabControlPadding => new Size(3, 3);

        protected virtual void DrawAutoHideBarBackground(Control container, Control autoHideBar, Graphics graphics, Rectangle bounds)
        {
        }

        protected virtual void DrawDocumentStripTab(Graphics graphics, Rectangle bounds, Rectangle contentBounds, Image image, string text, Font font, Color backColor, Color foreColor, DrawItemState state, bool drawSeparator)
        {
        }
    }

    /// <summary>Stand-in: the Office 2003 look.</summary>
    public class Office2003Renderer : RendererBase
    {
    }

    /// <summary>Stand-in: the Milborne look.</summary>
    public class MilborneRenderer : RendererBase
    {
    }
}
