// Written from its callers (the power band and analysis pages, the derived signals): it edits one power band's name,
// frequency range and colour, set and read as Description. On OK Description is a new band; the
// name must be given and not used by another of the bands passed in, and the lower bound must be
// below the upper. The callers' second argument (true/false) is not used here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
  public class PowerBandSettings : Form
  {
    private readonly PowerbandDescription[] _descriptions;
    private readonly TextBox _nameTextBox = new TextBox { Dock = DockStyle.Top };
    private readonly NumericUpDown _lowerUpDown = new NumericUpDown { Dock = DockStyle.Top, DecimalPlaces = 2, Maximum = 10000 };
    private readonly NumericUpDown _upperUpDown = new NumericUpDown { Dock = DockStyle.Top, DecimalPlaces = 2, Maximum = 10000 };
    private readonly Button _colorButton = new Button { Dock = DockStyle.Top, Text = "Colour..." };
    private PowerbandDescription _description = new PowerbandDescription();

    public PowerBandSettings() : this(null, false)
    {
    }

    public PowerBandSettings(IEnumerable<PowerbandDescription> descriptions, bool flag)
    {
      _descriptions = (descriptions ?? Enumerable.Empty<PowerbandDescription>()).ToArray();
      Text = "Power Band";
      Width = 300;
      Height = 250;
      StartPosition = FormStartPosition.CenterParent;

      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
      var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
      buttons.Controls.Add(ok);
      buttons.Controls.Add(cancel);
      Controls.Add(_colorButton);
      Controls.Add(_upperUpDown);
      Controls.Add(new Label { Text = "Upper bound (Hz)", Dock = DockStyle.Top });
      Controls.Add(_lowerUpDown);
      Controls.Add(new Label { Text = "Lower bound (Hz)", Dock = DockStyle.Top });
      Controls.Add(_nameTextBox);
      Controls.Add(new Label { Text = "Name", Dock = DockStyle.Top });
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;

      _colorButton.Click += (s, e) =>
      {
        using (var dialog = new ColorDialog { Color = _colorButton.BackColor })
        {
          if (dialog.ShowDialog(this) == DialogResult.OK)
            _colorButton.BackColor = dialog.Color;
        }
      };
    }

    /// <summary>The band shown; after OK a new band with the values entered.</summary>
    public PowerbandDescription Description
    {
      get { return _description; }
      set
      {
        _description = value ?? new PowerbandDescription();
        _nameTextBox.Text = _description.Name;
        _lowerUpDown.Value = (decimal)Math.Min(_description.LowerBounds, (double)_lowerUpDown.Maximum);
        _upperUpDown.Value = (decimal)Math.Min(_description.UpperBounds, (double)_upperUpDown.Maximum);
        _colorButton.BackColor = _description.ForeColor;
      }
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      if (DialogResult == DialogResult.OK)
      {
        string name = _nameTextBox.Text.Trim();
        bool taken = _descriptions.Any(d => !ReferenceEquals(d, _description) && string.Equals(d.Name, name, StringComparison.CurrentCultureIgnoreCase));
        if (name.Length == 0 || taken || _lowerUpDown.Value >= _upperUpDown.Value)
        {
          e.Cancel = true;
          return;
        }
        _description = new PowerbandDescription
        {
          Name = name,
          LowerBounds = (double)_lowerUpDown.Value,
          UpperBounds = (double)_upperUpDown.Value,
          ForeColor = _colorButton.BackColor
        };
      }
      base.OnFormClosing(e);
    }
  }
}
