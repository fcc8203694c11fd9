// Written from its callers: the search box the forms name (BraneRix.UI.Forms.SearchBox; PluginsOverviewPage's
// older name SearchTextBox) is in no part. Only the members the callers use: a text box whose Text is the
// search term, TextChanged/SearchTermChanged on each edit, ArrowKeyDownPressed on the Down key, and
// SearchActive (shown with a highlighted border while a search runs); BaseTextBox hands out the text box.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
  public class SearchBox : UserControl
  {
    private readonly TextBox _textBox = new TextBox();
    private bool _searchActive;

    public event EventHandler ArrowKeyDownPressed;
    public event EventHandler SearchTermChanged;

    /// <summary>The text box itself.</summary>
    public TextBox BaseTextBox => _textBox;

    public SearchBox()
    {
      _textBox.Dock = DockStyle.Fill;
      _textBox.TextChanged += (s, e) => { OnTextChanged(e); SearchTermChanged?.Invoke(this, e); };
      _textBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Down) ArrowKeyDownPressed?.Invoke(this, EventArgs.Empty); };
      Controls.Add(_textBox);
      Height = _textBox.PreferredHeight;
    }

    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string Text
    {
      get { return _textBox.Text; }
      set { _textBox.Text = value; }
    }

    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public new event EventHandler TextChanged
    {
      add { base.TextChanged += value; }
      remove { base.TextChanged -= value; }
    }

    /// <summary>The text searched for (the box's text).</summary>
    [DefaultValue("")]
    public string SearchTerm
    {
      get { return _textBox.Text; }
      set { _textBox.Text = value ?? string.Empty; }
    }

    [DefaultValue(false)]
    public bool SearchActive
    {
      get { return _searchActive; }
      set { _searchActive = value; _textBox.BackColor = value ? Color.LightYellow : SystemColors.Window; }
    }

    protected override void OnGotFocus(EventArgs e)
    {
      base.OnGotFocus(e);
      _textBox.Focus();
    }
  }
}
