using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvitor.CommonImages;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Helper for managing state of sticky notes.
    /// </summary>
    public class StickyNoteVm
    {
        /// <summary>
        /// The note font.
        /// </summary>
        private static readonly Font _font = new Font("Tahoma", 9.5f);

        /// <summary>
        /// Editing mode.
        /// </summary>
        private readonly bool _editingMode;

        /// <summary>
        /// Bounds of the note.
        /// </summary>
        private Rectangle _bounds;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bounds">
        /// The bounds.
        /// </param>
        /// <param name="editingMode">
        /// True if editing, false otherwise.
        /// </param>
        public StickyNoteVm(Rectangle bounds, bool editingMode)
        {
            _editingMode = editingMode;
            _bounds = bounds;
        }

        /// <summary>
        /// Gets the note font.
        /// </summary>
        /// <value>
        /// The note font.
        /// </value>
        public static Font NoteFont => _font;

        /// <summary>
        /// Gets the min allowed size.
        /// </summary>
        /// <value>
        /// The min size.
        /// </value>
        public static int MinSize => 100;

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public int Width => _bounds.Width;

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public int Height => _bounds.Height;

        /// <summary>
        /// Gets or sets the height of the title bar.
        /// </summary>
        /// <value>
        /// The height of the title bar.
        /// </value>
        private int TitleBarHeight { get; set; } = 12;

        /// <summary>
        /// Determines the drag hit test result from current mouse location.
        /// </summary>
        /// <param name="location">
        /// Current mouse location.
        /// </param>
        /// <returns>
        /// A value indicating the current drag type and mouse cursor to show.
        /// </returns>
        public DragHitTest HitTest(Point location)
        {
            // Check corner cases first.
            var resizeBounds = ResizeAreaBounds;
            // The resize box is grown 6 px right and down so a grab just past the grip image still
            // counts as a south-east resize; it is tested first so the corner wins over the S and
            // E edge tests below.
            resizeBounds.Width += 6;
            resizeBounds.Height += 6;
            if (resizeBounds.Contains(location))
                return DragHitTest.InResizeSE;

            // Any point in the top two pixels is a north resize regardless of where the bounds
            // sit, in addition to the bounds-relative check further down.
            if (location.Y < 2)
                return DragHitTest.InResizeN;

            // Edge bands are 5 px wide on S, W and E but 3 px on N, so the thin title bar stays
            // draggable; order matters because a corner point matches the first band tested.
            if (location.Y > _bounds.Bottom - 5)
                return DragHitTest.InResizeS;

            if (location.Y < _bounds.Top + 3)
                return DragHitTest.InResizeN;

            if (location.X < _bounds.Left + 5)
                return DragHitTest.InResizeW;

            if (location.X > _bounds.Right - 5)
                return DragHitTest.InResizeE;

            // The close box lies inside the title bar, so it is tested first.
            if (CloseBoxBounds.Contains(location))
                return DragHitTest.InCloseBox;

            if (TitleBarBounds.Contains(location))
                return DragHitTest.InTitleBar;

            return DragHitTest.InContent;
        }

        /// <summary>
        /// Performs rendering of the note.
        /// </summary>
        /// <param name="canvas">
        /// Image canvas.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="txtBounds">
        /// The text bounds.
        /// </param>
        /// <param name="renderText">
        /// True to render the text, false otherwise.
        /// </param>
        /// <param name="transparentBackground">
        /// True to use transparent background, false otherwise.
        /// </param>
        /// <param name="autoSize">
        /// True to use auto size.
        /// </param>
        /// <param name="backColor">
        /// Background color.
        /// </param>
        /// <param name="borderColor">
        /// The border color.
        /// </param>
        /// <param name="insetBorder">
        /// True to use inset border, false otherwise.
        /// </param>
        public void Render(Graphics canvas, string text, Rectangle txtBounds, bool renderText, bool transparentBackground, bool autoSize, Color backColor, Color borderColor, bool insetBorder)
        {
            // Alpha 225 of 255 gives a slightly see-through fill; the colour's own alpha is
            // replaced, not combined.
            if (transparentBackground)
                backColor = Color.FromArgb(225, backColor);

            // Draw background...
            using (var backgroundBrush = new SolidBrush(backColor))
                canvas.FillRectangle(
                    backgroundBrush,
                    new Rectangle(_bounds.X, _bounds.Y, _bounds.Width, _bounds.Height));

            // Draw content...
            if (renderText)
                DrawContent(canvas, text, _font);

            // Draw title bar...
            var titleBackColor = ColorHelper.ModifyHue(backColor, 0.95);
            // The title bar colour is derived from the background, shifted in hue and dimmed by
            // the same 0.95 factor, so it follows whatever back colour is passed.
            titleBackColor = ColorHelper.ModifyBrightness(titleBackColor, 0.95);

            var titleBackColorActive = ColorHelper.ModifySaturation(titleBackColor, 0.1);
            // The active colour ends up equal to the normal title colour, so editing mode draws
            // the same title bar.
            titleBackColorActive = titleBackColor;

            DrawTitleBar(canvas, titleBackColor, titleBackColorActive);

            // Draw border
            DrawBorder(canvas, borderColor, insetBorder);

            // The grip is drawn last so it sits above the border; auto-sized notes get no grip
            // since their size follows the text.
            if (!autoSize)
                DrawResizeBar(canvas);
        }

        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="canvas">
        /// Image canvas.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="font">
        /// The font.
        /// </param>
        private void DrawContent(Graphics canvas, string text, Font font)
        {
            // Content is inset 11 px left and right and sits 6 px below the title bar, leaving
            // room for the edge hit bands; e.g. 100 px wide gives 78 px of text width.
            var targetRect = ContentBounds;
            TextRenderer.DrawText(
                canvas,
                text,
                font,
                targetRect,
                Color.Black,
                TextFormatFlags.ExpandTabs | TextFormatFlags.WordBreak | TextFormatFlags.PreserveGraphicsTranslateTransform);
        }

        /// <summary>
        /// Gets the bounds of the content area.
        /// </summary>
        public Rectangle ContentBounds => new Rectangle(_bounds.X + 11, _bounds.Y + TitleBarHeight + 6, _bounds.Width - 22, _bounds.Height - TitleBarHeight - 12);
        // Gets the bounds of the title bar area.
        public Rectangle TitleBarBounds => new Rectangle(_bounds.X, _bounds.Y, _bounds.Width, TitleBarHeight);
        // Gets the bounds of the close box.
        public Rectangle CloseBoxBounds => new Rectangle(_bounds.Right - 10, _bounds.Y + 2, 4, 4);
        // Gets the bounds of the resize area.
        public Rectangle ResizeAreaBounds => new Rectangle(new Point(_bounds.Right - 11, _bounds.Bottom - 11), Images.ResizeArea.Size);

        /// <summary>
        /// Draws the title bar.
        /// </summary>
        /// <param name="canvas">
        /// Image canvas to draw to.
        /// </param>
        /// <param name="titlebackColor">
        /// The background color.
        /// </param>
        /// <param name="titleBackColorActive">
        /// The background color for active state.
        /// </param>
        private void DrawTitleBar(Graphics canvas, Color titlebackColor, Color titleBackColorActive)
        {
            // The gradient runs from 100-alpha at the top to the full title colour at the bottom
            // of the 12 px bar.
            var titleBarBounds = TitleBarBounds;

            // Apply blend...
            var titleBackColor = titlebackColor;
            if (_editingMode)
                titleBackColor = titleBackColorActive;

            // Draw linear fill...
            using (Brush titlebarBrush = new LinearGradientBrush(
                titleBarBounds,
                Color.FromArgb(100, titleBackColor),
                titleBackColor,
                LinearGradientMode.Vertical))
            {
                canvas.FillRectangle(titlebarBrush, titleBarBounds);
            }
        }

        /// <summary>
        /// Draws the border.
        /// </summary>
        /// <param name="canvas">
        /// Image canvas to draw to.
        /// </param>
        /// <param name="borderColor">
        /// Border color.
        /// </param>
        /// <param name="insetBorder">
        /// True to use an inset border, false otherwise.
        /// </param>
        private void DrawBorder(Graphics canvas, Color borderColor, bool insetBorder)
        {
            using (var borderPen = new Pen(borderColor))
            {
                // GDI+ DrawRectangle covers Width+1 by Height+1 pixels, so the full-size rectangle
                // spills one pixel past the right and bottom edges while the shrunk one stays
                // inside the fill.
                if (insetBorder)
                {
                    var rect = new Rectangle(_bounds.X, _bounds.Y, _bounds.Width, _bounds.Height);
                    canvas.DrawRectangle(borderPen, rect);
                }
                else
                {
                    var rect = new Rectangle(_bounds.X, _bounds.Y, _bounds.Width - 1, _bounds.Height - 1);
                    canvas.DrawRectangle(borderPen, rect);
                }
            }
        }

        /// <summary>
        /// Draws the resize bar.
        /// </summary>
        /// <param name="canvas">
        /// Image canvas to draw to.
        /// </param>
        private void DrawResizeBar(Graphics canvas)
        {
            // The grip is placed 11 px in from the right and bottom corner at the image's own
            // size.
            var bounds = ResizeAreaBounds;
            canvas.DrawImage(Images.ResizeArea, bounds);
        }

        /// <summary>
        /// Updates the size of the note.
        /// </summary>
        /// <param name="content">
        /// The text.
        /// </param>
        public void UpdateSize(string content)
        {
            // Only height ever grows here; width is kept and the note is never shrunk back when
            // text gets shorter.
            var contentRect = ContentBounds;
            // A trailing space is measured so a final line break or trailing word still counts
            // toward the height.
            var textSize = TextRenderer.MeasureText(
                content + " ",
                NoteFont,
                new Size(contentRect.Width, contentRect.Height),
                TextFormatFlags.ExpandTabs | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);

            // Grows by exactly the overflow, e.g. content area 70 px and text 95 px adds 25 px to
            // the note.
            if (textSize.Height > contentRect.Height)
                _bounds.Height += textSize.Height - contentRect.Height;
        }
    }
}
