/*
 * Renders the workspace's report bookmarks into a text control document as a landscape section.
 * Each bookmark gets a title line with its time and notes, followed by its screenshot scaled to
 * fit on one page. UpdateFieldWithValue only blanks the placeholder field's text.
 * PopulateBookmarks inserts the content just before that field. It switches the control to twips
 * for the duration so that page size, margins, headers, footers and line positions can be compared
 * in one unit. Both methods log exceptions and do not rethrow them.
 */
using System;
using System.Drawing;
using System.Linq;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using TXTextControl;

namespace BraneRix.TXReportingSheets
{
    public class BookmarksField : LorvitorField
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(BookmarksField));
        /// <summary>
        /// Prefix of each inserted image's Name; the bookmark's time and notes text is appended
        /// after an underscore.
        /// </summary>
        private const string _bookmarkImageTag = "BookmarkImage";

        public BookmarksField(ApplicationField field) : base(field)
        {
        }

        #region IField implementation

        /// <summary>
        /// Insert a frame and remove the argument field
        /// </summary>
        /// <param name="control"></param>
        public override void UpdateFieldWithValue(ServerTextControl control, IWorkspace workspace, bool useInvariantCulture)
        {
            try
            {
                // The placeholder's text is cleared, so the field itself adds nothing visible; the
                // bookmark content comes only from PopulateBookmarks.
                CoreField.Text = "";
            }
            catch (Exception ex)
            {
                _logger.Error("Error updating field", ex);
            }
        }

        #endregion 

        public void PopulateBookmarks(ServerTextControl control, IWorkspace workspace)
        {
            // Saved so the finally block can restore the caller's unit, including on the early
            // return and on exceptions.
            var orgPageUnit = control.PageUnit;
            try
            {
                // Only bookmarks flagged InReports are rendered, in the order the workspace holds
                // them.
                var bookmarks = workspace.Bookmarks.Bookmarks.Where(a => a.InReports).ToList();
                if (bookmarks.None())
                {
                    // This return still passes through the finally block, so the page unit is
                    // restored and the selection moves to the document start even when nothing is
                    // inserted.
                    return;
                }

                // Add a page break before this field location
                control.Select(CoreField.Start - 1, 0);
                // Selecting one position before the field start makes the new page-break section
                // begin ahead of the field.
                control.Sections.Add(SectionBreakKind.BeginAtNewPage);
                control.Sections.GetItem().Format.Landscape = true;
                // the image sizing will too screwed up otherwise
                control.PageUnit = MeasuringUnit.Twips;

                for (var i = 0; i < bookmarks.Count; i++)
                {
                    var bookmark = bookmarks[i];
                    var time = bookmark.Time.ToShortTimeString();
                    // The title height is measured as the input position's Y after writing the
                    // title minus its Y before, so this starts negative.
                    int titleHeight = -control.InputPosition.Location.Y; 
                    if (!string.IsNullOrEmpty(bookmark.Notes))
                    {
                        // The notes become part of the title text and also of the image Name.
                        time += " - " + bookmark.Notes;
                    }
                    
                    
                    // The title ends with a paragraph break, so the image that follows starts on
                    // its own line.
                    control.Selection.Text = time + " \r\n";
                    titleHeight += control.InputPosition.Location.Y;

                    var section = control.Sections.GetItem();
                    var sectionPageSize = section.Format.PageSize;
                    var sectionPageMargins = section.Format.PageMargins;
                    // All four margins are forced to 576 twips (0.4 inch) so that the width and
                    // height arithmetic below uses known values.
                    sectionPageMargins.Left = 576;
                    sectionPageMargins.Right = 576;
                    sectionPageMargins.Top = 576;
                    sectionPageMargins.Bottom = 576;

                    // If the screenshot bytes do not convert to an image, the bookmark gets only
                    // its title, and no page break is written after it.
                    var orgImage = BookmarkImage.ConvertToImage(bookmark.Screenshot.GetImageBytes());
                    if (orgImage != null)
                    {
                        var image = new Bitmap(orgImage);
                        // The footer and header heights are measured with HeaderFooterHeight and
                        // then compared against the margins.
                        var footerHeight = HeaderFooterHeight(control.Sections.GetItem().HeadersAndFooters.GetItem(HeaderFooterType.Footer));
                        var headerHeight = HeaderFooterHeight(control.Sections.GetItem().HeadersAndFooters.GetItem(HeaderFooterType.Header));
                        // The vertical space for the image is the page height minus the larger of
                        // the top margin and the header, minus the larger of the bottom margin and
                        // the footer, minus the title height.
                        var heightAvailable = (int)(sectionPageSize.Height - Math.Max(sectionPageMargins.Top, headerHeight) - Math.Max(sectionPageMargins.Bottom, footerHeight) - titleHeight);
                        var imageHeightWidthRatio = ((float)image.Height) / image.Width;
                        // The image is first fitted to the full width between the margins, and its
                        // height follows from the aspect ratio. For example, a width of 14688 and
                        // an 800x600 image (ratio 0.75) give a height of 11016.
                        var imageWidthTwips = (int)(sectionPageSize.Width - sectionPageMargins.Left - sectionPageMargins.Right);
                        var imageHeightTwips = (int)(imageWidthTwips * imageHeightWidthRatio);
                        if (imageHeightTwips > heightAvailable)
                        {
                            // If the image is too tall, its height is clamped and its width is
                            // recomputed from the ratio. With 9000 available in the example, the
                            // height becomes 9000 and the width 12000.
                            imageHeightTwips = heightAvailable;
                            imageWidthTwips = (int)(imageHeightTwips / imageHeightWidthRatio);
                        }
                        // try again, scale to maxsize
                        image = new Bitmap(image, imageWidthTwips/15, imageHeightTwips/15);
                        var textImage = new TXTextControl.Image(image)
                        {
                            InsertionMode = ImageInsertionMode.AsCharacter
                        };
                        // The page count is taken before insertion, so the loop below can detect
                        // whether the image spilled onto an extra page.
                        var pageCount = control.GetPages().Count;
                        textImage.Name = _bookmarkImageTag + "_" + time;
                        control.Images.Add(textImage, -1);
                        // While the document has more pages than before, the image is shrunk by 1%
                        // per step, from 99% down to at least 76%. It stops as soon as the page
                        // count returns to the earlier value.
                        for (var scaling = 99; scaling > 75 && pageCount < control.GetPages().Count; scaling--)
                        {
                            textImage.VerticalScaling = Convert.ToInt32(scaling);
                            textImage.HorizontalScaling = Convert.ToInt32(scaling);
                        }

                        if (i != bookmarks.Count - 1)
                        {
                            // A form feed starts a new page between bookmarks; none is written
                            // after the last bookmark.
                            control.Selection.Text = "\f";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error populating bookmarks", ex);
            }
            finally
            {
                // Reset the page unit
                control.PageUnit = orgPageUnit;
                // Moves the selection back to the document start after the inserted content.
                control.Select(0, 0);
            }
        }

        /// <summary>
        /// Returns 0 for a missing header or footer, or for one without lines. Otherwise it returns
        /// the header or footer Distance plus the text height of every line.
        /// </summary>
        private static int HeaderFooterHeight(HeaderFooter headerFooter)
        {
            int result = 0;
            if (headerFooter?.Lines != null)
            {
                result += headerFooter.Distance;
                foreach (Line line in headerFooter.Lines)
                {
                    result += line.TextBounds.Height;
                }
            }
            return result;
        }

        #region Not Implemented
        public override void GenerateValueAsync(IWorkspace workspace)
        {
            // Not Implemented
        }
        #endregion
    }
}
