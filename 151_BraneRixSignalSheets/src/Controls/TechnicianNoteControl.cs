/*
 * Draws one note marker as a card, with a bold time stamp on top and the marker's "notes" text
 * word-wrapped below it. Each paint measures the wrapped note, sets the control's own Height to
 * fit, then fills the background and draws both strings. The background is tinted while the mouse
 * is over the card or Selected is set, and both changes repaint it. A double click moves the
 * workspace's sync time to the marker's start and selects the marker on the active signal sheet.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStyles;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Controls
{
  public partial class TechnicianNoteControl : UserControl
  {
    private readonly IWorkspace _workspace;
    private bool _selected;
    private const int LeftMargin = 4;
    private const int TimeTopMargin = 4;
    private const int NoteTopMargin = 24;
    private const int BottomMargin = 4;
    private const int RightMargin = 4;
    private bool _mouseOver;

    public TechnicianNoteControl()
    {
      InitializeComponent();
      // UserPaint with double buffering leaves all drawing to OnPaint without flicker, and
      // ResizeRedraw repaints after a width change so the text is wrapped again.
      SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
    }

    public TechnicianNoteControl(IWorkspace workspace, Marker marker) : this()
    {
      _workspace = workspace;
      Marker = marker;
    }

    public bool Selected
    {
      get
      {
        return _selected;
      }

      set
      {
        _selected = value;
        Invalidate();
      }
    }

    public Marker Marker { get; }

    private DateTime Time
    {
      get
      {
        return Marker.Period.From;
      }
    }

    private string Note
    {
      get
      {
        // The "notes" property is read without a check; TechnicianNotesControl only builds cards
        // for markers that have it.
        return Marker.Properties["notes"].Value;
      }
    }

    private string DateTimeString
    {
      get
      {
        if ((_workspace?.Recording == null))
        {
          return string.Empty;
        }

        // For a recording of a day or more, the short date goes in front so that equal clock times
        // on different days can be told apart.
        if (_workspace.Recording.Duration >= TimeSpan.FromDays(1))
        {
          return Time.ToShortDateString() + " - " + Time.ToLongTimeString();
        }
        else
        {
          return Time.ToLongTimeString();
        }
      }
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
      Color selectedWhite = Color.FromArgb(255, 229, 243, 255);
      Color background = (_mouseOver || _selected) ? selectedWhite : Color.White;
      pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

      int noteHeight;
      string multilineString;

      using (var font = Fonts.MicrosoftSansSerif.Regular.Px8)
      {
        float noteHeightExact = FindStringHeight(pe.Graphics, font, Width - LeftMargin - RightMargin, Note, out multilineString);
        // The card height is the 24 px top margin, the rounded-up note height and 4 px below it,
        // so a 13.2 px note gives 24 + 14 + 4 = 42.
        noteHeight = NoteTopMargin + (int) Math.Ceiling(noteHeightExact) + BottomMargin;
      }

      // Resizing during paint is how the card grows to fit its text.
      Height = noteHeight;

      using (var backgroundBrush = new SolidBrush(background))
      {
        pe.Graphics.FillRectangle(backgroundBrush, 0, 0, Width, Height);
      }

      using (var brush = new SolidBrush(Color.Black))
      {
        using (var font = Fonts.MicrosoftSansSerif.Bold.Px8)
        {
          pe.Graphics.DrawString(DateTimeString, font, brush, LeftMargin, TimeTopMargin);
        }
        using (var font = Fonts.MicrosoftSansSerif.Regular.Px8)
        {
          pe.Graphics.DrawString(multilineString, font, brush, LeftMargin, NoteTopMargin);
        }      
      }
    }

    private static float FindStringHeight(Graphics graphics, Font font, int width, string text, out string result)
    {
      // The height of one line is the minimum, so an empty note still keeps room for a full line.
      var height = graphics.MeasureString("X", font).Height;
      var exactSizes = graphics.MeasureString(text, font);
      if (exactSizes.Width < width)
      {
        result = text;
        // if we just have one entry, we are good!
        return exactSizes.Height < height ? height : exactSizes.Height;
      }

      // Words are packed greedily: a word joins the current line unless the text so far plus that
      // word measures wider than width, and then a CRLF goes before it. A single word wider than
      // width is never split.
      var words = text.Split(' ');
      result = string.Empty;
      for (var i = 0; i < words.Length; i++)
      {
        if (i == 0)
        {
          result = words[i];
        }
        else
        {
          var current = result + " " + words[i];
          if (graphics.MeasureString(current, font).Width > width)
          {
            result = result + "\r\n" + words[i];
          }
          else
          {
            result = result + " " + words[i];
          }
        }
      }
       
      exactSizes = graphics.MeasureString(result, font);
      return exactSizes.Height < height ? height : exactSizes.Height;
    }

    protected override void OnDoubleClick(EventArgs e)
    {
      base.OnDoubleClick(e);
      // With no workspace, the null-conditional skips the sync and the if below skips the
      // selection.
      _workspace?.SetSyncTime(_workspace.ActiveSheet, Time);

      if ((_workspace?.ActiveSignalSheet != null))
      {
        _workspace.ActiveSignalSheet.SelectedMarker = Marker;
      }
    }

    protected override void OnMouseEnter(EventArgs e)
    {
      _mouseOver = true;
      Invalidate();
      base.OnMouseEnter(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      _mouseOver = false;
      Invalidate();
      base.OnMouseLeave(e);
    }
  }
}
