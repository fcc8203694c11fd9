/*
 * Owner-drawn toolbar combo box for picking a font family. It starts out holding only Arial and
 * fills itself with the installed families the first time it gets focus. The installed names are
 * collected once, on a background task, into a static list shared by every instance, and each box
 * adds them to its items on the UI thread after the await. Each entry is drawn in its own font at
 * size 10. For fonts with the symbol character set, the name is first drawn in the Arial base font
 * so it stays readable, and a sample in the font itself follows to the right.
 */
namespace BraneRix.TXReportingSheets
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using BraneRix.UI.Forms;

    public class FontFamilyComboBox : PdnToolStripComboBox
    {
        /// <summary>
        /// Point size of the Arial base font, which is used to measure names and to draw readable
        /// labels for symbol fonts.
        /// </summary>
        private const int initialFontSize = 12;
        /// <summary>
        /// Character-set value that IsSymbolFont compares against the LOGFONT's lfCharSet.
        /// </summary>
        private const int SymbolCharset = 2;

        // Fonts in the combobox need a "base" font to draw themselves.  Arial is the sample/base
        // font we've been using for the combobox for eons.
        private Font arialFontBase;
        /// <summary>
        /// Family behind the base font; if Arial cannot be created, the constructor falls back to
        /// the generic sans-serif family.
        /// </summary>
        private FontFamily arialFontFamily;

        /// <summary>
        /// Per-instance flag: each box copies the shared name list into its own items once, on its
        /// first focus.
        /// </summary>
        private bool _fontsComboBoxPopulated;
        /// <summary>
        /// Shared by all instances. It stays null until the first background enumeration finishes,
        /// and later boxes then reuse it without enumerating again.
        /// </summary>
        private static List<string> _staticFontNames;

        public FontFamilyComboBox() : base(true)
        {
            try
            {
                this.arialFontFamily = new FontFamily("Arial");
            }
            catch (Exception)
            {
                this.arialFontFamily = new FontFamily(GenericFontFamilies.SansSerif);
            }

            try
            {
                this.arialFontBase = new Font(arialFontFamily, initialFontSize, FontStyle.Regular);
            }
            catch (Exception)
            {
                this.arialFontBase = new Font(FontFamily.GenericSansSerif, initialFontSize, FontStyle.Regular);
            }

            this.ComboBox.DropDownHeight = 600;
            this.DropDownWidth = 240;
            this.MaxDropDownItems = 12;
            this.Sorted = true;
            // Arial is the only item until the full list is loaded, so the box shows a valid
            // selection before it is ever focused. Sorted keeps later additions in alphabetical
            // order.
            this.Items.Add("Arial");
            this.SelectedItem = "Arial";

            this.FlatStyle = FlatStyle.Standard;
            this.DropDownStyle = ComboBoxStyle.DropDownList;

            // Owner drawing routes every item through MeasureItem and DrawItem below, which render
            // each name in its own font.
            this.ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.ComboBox.MeasureItem += MeasureItem;
            this.ComboBox.DrawItem += DrawItem;
            this.ComboBox.GotFocus += OnComboBoxGotFocus;
        }

        private async Task InitFontNamesAsync()
        {
            if (_staticFontNames == null)
            {
                await this.PopulateFontsAsync();
            }
        }

        private async Task PopulateFontsAsync()
        {
            List<string> fontNames = new List<string>();

            // Enumeration and font creation run off the UI thread. A family is kept only if its
            // name is new and FontInfo can create a font for it at size 10, regular style.
            await Task.Run(() =>
            {
                foreach (FontFamily font in FontFamily.Families)
                {
                    using (FontInfo fontInfo = new FontInfo(font, 10, FontStyle.Regular))
                    {
                        if (!fontNames.Contains(font.Name) && fontInfo.CanCreateFont())
                        {
                            fontNames.Add(font.Name);
                        }
                    }
                }
            });

            // The static list is published only after the whole enumeration has completed.
            _staticFontNames = fontNames;
        }

        private async void OnComboBoxGotFocus(object sender, EventArgs e)
        {
            if (!_fontsComboBoxPopulated)
            {
                await InitFontNamesAsync();

                // Execution resumes on the UI thread after the await. BeginUpdate and EndUpdate
                // batch the additions into one repaint, and Arial is skipped because it is already
                // present.
                this.ComboBox.BeginUpdate();

                foreach (var font in _staticFontNames)
                {
                    if (!this.Items.Contains(font))
                    {
                        this.Items.Add(font);
                    }
                }

                this.ComboBox.EndUpdate();
                this._fontsComboBoxPopulated = true;
            }
        }

        private void DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to draw, so only the focus rectangle is
            // painted.
            if (e.Index != -1)
            {
                string name = (string)this.Items[e.Index];
                SizeF sampleSize = e.Graphics.MeasureString(name, this.arialFontBase);
                int sampleWidth = (int)(sampleSize.Width);
                Rectangle entryRect = e.Bounds;

                entryRect.X += 3;
                entryRect.Width -= 3;

                // If this font is a symbol font, then draw the name in Arial, and then
                // draw it again in the font itself on the right
                Rectangle r1 = entryRect;
                Rectangle r2 = r1;
                // Worked example: with bounds starting at X 0, entryRect.X becomes 3. An Arial
                // width of 50 pixels gives r2.Width 53 and r2.Right 56, so the symbol-font sample
                // starts at X 56, to the right of the Arial label.
                r2.Width = r2.Left + sampleWidth;
                r1.X = r2.Right;

                using (Font sampleFont = this.IndexToFont(e.Index, 10, FontStyle.Regular))
                {
                    StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone();
                    sf.LineAlignment = StringAlignment.Center;
                    // Clearing LineLimit and setting NoWrap keeps long names on one line, clipped
                    // rather than wrapped.
                    sf.FormatFlags &= ~StringFormatFlags.LineLimit;
                    sf.FormatFlags |= StringFormatFlags.NoWrap;

                    bool symbolFont = IsSymbolFont(sampleFont);
                    Brush bkgBrush;
                    Brush fgBrush;

                    if ((e.State & DrawItemState.Selected) != 0)
                    {
                        bkgBrush = new SolidBrush(SystemColors.Highlight);
                        fgBrush = new SolidBrush(SystemColors.HighlightText);
                    }
                    else
                    {
                        bkgBrush = new SolidBrush(SystemColors.Window);
                        fgBrush = new SolidBrush(SystemColors.WindowText);
                    }

                    // The whole item rectangle is painted, including the 3-pixel inset, so the
                    // selection highlight spans the full width.
                    e.Graphics.FillRectangle(bkgBrush, e.Bounds);

                    if (symbolFont)
                    {
                        e.Graphics.DrawString(name, this.arialFontBase, fgBrush, entryRect, sf);
                        e.Graphics.DrawString(name, sampleFont, fgBrush, r1, sf);
                    }
                    else
                    {
                        e.Graphics.DrawString(name, sampleFont, fgBrush, entryRect, sf);
                    }

                    sf.Dispose();
                    sf = null;
                }
            }

            e.DrawFocusRectangle();
        }

        private void MeasureItem(object sender, MeasureItemEventArgs e)
        {
            string text = (string)this.Items[e.Index];

            SizeF textSize;
            using (Font sampleFont = this.IndexToFont(e.Index, 10, FontStyle.Regular))
            {
                textSize = e.Graphics.MeasureString(text, sampleFont);
            }

            // Height is the measured text height plus a scaled margin of 6, capped at a scaled 20.
            // At a scaling that leaves numbers unchanged, text 16 pixels high gives 22, which the
            // cap cuts to 20.
            textSize.Height += UI.ScaleHeight(6);
            e.ItemHeight = (int)textSize.Height;
            int maxheight = UI.ScaleHeight(20);

            if (e.ItemHeight > maxheight)
            {
                e.ItemHeight = maxheight;
            }

            e.ItemWidth = (int)textSize.Width;
        }

        private FontFamily IndexToFontFamily(int i)
        {
            try
            {
                // A name that cannot build a family yields the generic sans-serif family, so
                // measuring and drawing still get a usable font.
                return new FontFamily((string)Items[i]);
            }
            catch (Exception)
            {
                return FontFamily.GenericSansSerif; 
            }
        }

        private Font IndexToFont(int i, float size, FontStyle style)
        {
            // The family is disposed once FontInfo has created the font; callers own and dispose
            // the returned Font.
            using (FontFamily family = IndexToFontFamily(i))
            {
                return new FontInfo(family, size, style).CreateFont();
            }
        }

        public static bool IsSymbolFont(Font font)
        {
            global::BraneRix.UI.Forms.Win32.LOGFONT lf = new global::BraneRix.UI.Forms.Win32.LOGFONT();
            // Copies the font's Win32 logical-font description so that its character set can be
            // compared with SymbolCharset.
            font.ToLogFont(lf);
            return lf.lfCharSet == SymbolCharset;
        }
    }
}
