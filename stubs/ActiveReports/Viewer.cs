// Stand-in for ActiveReports' viewer control (DataDynamics.ActiveReports.Viewer and its Toolbar), which is not served
// here: a control with the viewer's toolbar (its tools raise ToolClick) over a list of the shown document's lines.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DataDynamics.ActiveReports.Viewer
{
    public enum ViewType { Normal, Document, Continuous, Multipage }

    public class ReportViewerSettings
    {
        public Color BackColor { get; set; }
        public int CurrentPage { get; set; }
        public int MultiplePageCols { get; set; }
        public int MultiplePageRows { get; set; }
        public bool RepositionPage { get; set; }
        public bool RulerVisible { get; set; }
        public ViewType ViewType { get; set; }
    }

    public class TableOfContentsSettings
    {
        public bool Enabled { get; set; }
        public string Text { get; set; }
        public int Width { get; set; }
    }

    public class Viewer : UserControl
    {
        private readonly ToolStrip _toolStrip = new ToolStrip { Dock = DockStyle.Top };
        private readonly ListBox _pages = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private Document.Document _document;

        public Viewer()
        {
            Toolbar = new Toolbar.ToolbarSettings(this);
            Controls.Add(_pages);
            Controls.Add(_toolStrip);
        }

        public ReportViewerSettings ReportViewer { get; } = new ReportViewerSettings();
        public TableOfContentsSettings TableOfContents { get; } = new TableOfContentsSettings();
        public Toolbar.ToolbarSettings Toolbar { get; }
        public event Toolbar.ToolClickEventHandler ToolClick;

        /// <summary>The shown document: its lines are listed.</summary>
        public Document.Document Document
        {
            get => _document;
            set
            {
                _document = value;
                _pages.Items.Clear();
                if (value != null) _pages.Items.AddRange(value.Lines.ToArray());
            }
        }

        internal void AddTool(Toolbar.Tool tool)
        {
            // Each tool becomes a ToolStripButton showing its Caption, with an image only when
            // ImageIndex is within Toolbar.Images at the time it is added. ButtonStyle is never
            // read, and Enabled is never passed to the item, so a disabled tool still raises
            // ToolClick here, unlike the ActiveReports viewer, which greys such a tool out.
            ToolStripItem item = tool is Toolbar.Separator ? (ToolStripItem)new ToolStripSeparator() : new ToolStripButton(tool.Caption);
            if (tool.ImageIndex >= 0 && tool.ImageIndex < Toolbar.Images.Images.Count)
                item.Image = Toolbar.Images.Images[tool.ImageIndex];
            item.Click += (s, e) => ToolClick?.Invoke(this, new Toolbar.ToolClickEventArgs(tool));
            tool.Item = item;
            _toolStrip.Items.Add(item);
        }

        internal ToolStrip ToolStrip => _toolStrip;
    }
}

namespace DataDynamics.ActiveReports.Toolbar
{
    public enum ButtonStyle { Text, Icon, TextAndIcon }

    public class Tool
    {
        private bool _visible = true;
        public int Id { get; set; }
        public string Caption { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public ButtonStyle ButtonStyle { get; set; }
        public bool Visible { get => _visible; set { _visible = value; if (Item != null) Item.Visible = value; } }
        internal ToolStripItem Item { get; set; }
    }

    public class Button : Tool { }
    public class Separator : Tool { }

    public class ToolCollection : List<Tool>
    {
        private readonly Viewer.Viewer _viewer;
        internal ToolCollection(Viewer.Viewer viewer) { _viewer = viewer; }
        /// <summary>
        /// Only Add puts a button on the viewer's strip; Insert, Remove and Clear are inherited
        /// from List&lt;Tool&gt; and change only the list, unlike the ActiveReports toolbar, whose
        /// tools collection also updates the shown buttons.
        /// </summary>
        public new void Add(Tool tool) { base.Add(tool); _viewer.AddTool(tool); }
    }

    public class ToolbarSettings
    {
        private readonly Viewer.Viewer _viewer;
        internal ToolbarSettings(Viewer.Viewer viewer) { _viewer = viewer; Tools = new ToolCollection(viewer); }
        public ToolCollection Tools { get; }
        public ImageList Images { get; } = new ImageList();
        public Font Font { get => _viewer.ToolStrip.Font; set => _viewer.ToolStrip.Font = value; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(Tool tool) { Tool = tool; }
        public Tool Tool { get; }
    }
}
