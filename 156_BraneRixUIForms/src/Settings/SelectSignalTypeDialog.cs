/*
 * A modal dialog for choosing one signal type string from an array of signal types supplied by the
 * caller. The user either types the whole string into a free-text box, which offers auto-complete,
 * or builds it from main-type, sub-type and reference combo boxes. Choosing a main type refills
 * the two dependent lists from the same array, plus any cross-referenced main types. Clicking OK
 * stores the result, which the caller reads through SignalType after ShowDialog returns.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
  public class SelectSignalTypeDialog : Form
  {
    #region Private Fields


    /// <summary>
    /// Caller's signal types, and the only source for the three combo lists and for the free-text
    /// auto-complete.
    /// </summary>
    private SignalType[] _types;
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox _mainTypeComboBox;
    private System.Windows.Forms.ComboBox _subTypeComboBox;
    private System.Windows.Forms.ComboBox _referenceComboBox;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Button _cancelButton;
    private System.Windows.Forms.Button _okButton;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.TextBox _fullTypeTextBox;
    private System.Windows.Forms.Label label5;
    /// <summary>
    /// Value exposed by SignalType. It stays empty until the OK click handler assigns it.
    /// </summary>
    private string _signalType = string.Empty;

    #endregion Private Fields

    #region Public Constructors

    public SelectSignalTypeDialog(SignalType[] types)
    {
      InitializeComponent();
      _types = types;
    }

    public string SignalType
    {
      get { return _signalType; }
      set { _signalType = value; }
    }

    #endregion Public Constructors

    #region Private Methods

    /// <summary>
    /// Runs before ShowDialog returns, because the button's DialogResult is OK. Non-blank free text
    /// wins, and the combo boxes are then ignored. Otherwise the non-blank parts are joined with
    /// hyphens, skipping a blank sub type or reference. For example, main "ECG", sub blank and
    /// reference "II" give "ECG-II".
    /// </summary>
    private void _okButton_Click(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(_fullTypeTextBox.Text.Trim()))
      {
        _signalType = _fullTypeTextBox.Text.Trim();
        return;
      }

      if (!string.IsNullOrEmpty(_mainTypeComboBox.Text.Trim()))
      {
        var mainType = _mainTypeComboBox.Text.Trim();
        var subType = _subTypeComboBox.Text.Trim();
        var reference = _referenceComboBox.Text.Trim();

        if (!string.IsNullOrEmpty(mainType))
        {
          _signalType = mainType;

          if (!string.IsNullOrEmpty(subType))
          {
            _signalType = _signalType + "-" + subType;
          }

          if (!string.IsNullOrEmpty(reference))
          {
            _signalType = _signalType + "-" + reference;
          }
        }
      }

    }

    /// <summary>
    /// All four inputs share this TextChanged handler. OK is enabled when either the free-text box
    /// or the main-type box holds non-blank text, so a sub type or reference alone never enables
    /// it.
    /// </summary>
    private void _fullTypeTextBox_TextChanged(object sender, EventArgs e)
    {
      if (string.IsNullOrEmpty(_fullTypeTextBox.Text.Trim() + _mainTypeComboBox.Text.Trim()))
      {
        _okButton.Enabled = false;
      }
      else
      {
        _okButton.Enabled = true;
      }
    }

    /// <summary>
    /// Keeps each main type once, in first-seen order, using List.Contains, which compares strings
    /// case-sensitively. The combo box is Sorted, so this order is not what the user sees.
    /// </summary>
    private string[] GetMainTypes()
    {
      List<string> mainTypes = new List<string>();
      foreach (SignalType type in _types)
      {
        if (!mainTypes.Contains(type.MainType))
        {
          mainTypes.Add(type.MainType);
        }
      }
      return mainTypes.ToArray();
    }

    /// <summary>
    /// BeginUpdate and EndUpdate hold off repainting while the items are added one at a time.
    /// </summary>
    private void NewSignalType_Load(object sender, EventArgs e)
    {
      _mainTypeComboBox.BeginUpdate();
      foreach (string mainType in GetMainTypes())
      {
        _mainTypeComboBox.Items.Add(mainType);
      }
      _mainTypeComboBox.EndUpdate();
      _fullTypeTextBox.AutoCompleteCustomSource.AddRange(GetFullTypes(_types));
    }

    private string[] GetFullTypes(SignalType[] types)
    {
      string[] fullTypes = new string[types.Length];
      for (int i = 0; i < fullTypes.Length; i++)
      {
        fullTypes[i] = types[i].ToString();
      }
      return fullTypes;
    }

    /// <summary>
    /// Updates the OK button first, then rebuilds both dependent lists on every text change. Main
    /// types are matched ignoring case, so "ecg" finds entries stored as "ECG". The reference list
    /// starts with the same sub types as the sub-type list.
    /// </summary>
    private void _mainTypeComboBox_TextChanged(object sender, EventArgs e)
    {
      _fullTypeTextBox_TextChanged(sender, e);

      _subTypeComboBox.Items.Clear();
      _referenceComboBox.Items.Clear();
      if (!string.IsNullOrEmpty(_mainTypeComboBox.Text))
      {
        var subTypes = _types.Where(t => t.MainType.Equals(_mainTypeComboBox.Text, StringComparison.CurrentCultureIgnoreCase))
            .Select(t => t.SubType).ToArray();
        _subTypeComboBox.Items.AddRange(subTypes);
        _referenceComboBox.Items.AddRange(subTypes);
        AddCrossReferencesToReferenceList();
      }
    }

    /// <summary>
    /// The CrossReferences lookup uses the main-type text as typed. Each listed main type is then
    /// matched against _types ignoring case, and its sub types are appended to the reference list.
    /// </summary>
    private void AddCrossReferencesToReferenceList()
    {
      if (KnownSignalTypes.CrossReferences.ContainsKey(_mainTypeComboBox.Text))
      {
        foreach (var crossType in KnownSignalTypes.CrossReferences[_mainTypeComboBox.Text])
        {
          _referenceComboBox.Items.AddRange(_types.Where(t => t.MainType.Equals(crossType, StringComparison.CurrentCultureIgnoreCase))
            .Select(t => t.SubType).ToArray());
        }
      }
    }

    /// <summary>
    /// Disposes the designer component container, if there is one, before the base form's own
    /// disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSignalTypeDialog));
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this._mainTypeComboBox = new System.Windows.Forms.ComboBox();
      this._subTypeComboBox = new System.Windows.Forms.ComboBox();
      this._referenceComboBox = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this._cancelButton = new System.Windows.Forms.Button();
      this._okButton = new System.Windows.Forms.Button();
      this.label6 = new System.Windows.Forms.Label();
      this._fullTypeTextBox = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // _mainTypeComboBox
      // 
      this._mainTypeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
      this._mainTypeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      this._mainTypeComboBox.FormattingEnabled = true;
      resources.ApplyResources(this._mainTypeComboBox, "_mainTypeComboBox");
      this._mainTypeComboBox.Name = "_mainTypeComboBox";
      this._mainTypeComboBox.Sorted = true;
      this._mainTypeComboBox.TextChanged += new System.EventHandler(this._mainTypeComboBox_TextChanged);
      // 
      // _subTypeComboBox
      // 
      this._subTypeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
      this._subTypeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      this._subTypeComboBox.FormattingEnabled = true;
      resources.ApplyResources(this._subTypeComboBox, "_subTypeComboBox");
      this._subTypeComboBox.Name = "_subTypeComboBox";
      this._subTypeComboBox.Sorted = true;
      this._subTypeComboBox.TextChanged += new System.EventHandler(this._fullTypeTextBox_TextChanged);
      // 
      // _referenceComboBox
      // 
      this._referenceComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
      this._referenceComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      this._referenceComboBox.FormattingEnabled = true;
      resources.ApplyResources(this._referenceComboBox, "_referenceComboBox");
      this._referenceComboBox.Name = "_referenceComboBox";
      this._referenceComboBox.Sorted = true;
      this._referenceComboBox.TextChanged += new System.EventHandler(this._fullTypeTextBox_TextChanged);
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // _cancelButton
      // 
      resources.ApplyResources(this._cancelButton, "_cancelButton");
      this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.UseVisualStyleBackColor = true;
      // 
      // _okButton
      // 
      resources.ApplyResources(this._okButton, "_okButton");
      this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._okButton.Name = "_okButton";
      this._okButton.UseVisualStyleBackColor = true;
      this._okButton.Click += new System.EventHandler(this._okButton_Click);
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // _fullTypeTextBox
      // 
      this._fullTypeTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
      this._fullTypeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
      resources.ApplyResources(this._fullTypeTextBox, "_fullTypeTextBox");
      this._fullTypeTextBox.Name = "_fullTypeTextBox";
      this._fullTypeTextBox.TextChanged += new System.EventHandler(this._fullTypeTextBox_TextChanged);
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // SelectSignalType
      // 
      this.AcceptButton = this._okButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._cancelButton;
      this.Controls.Add(this._fullTypeTextBox);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.label6);
      this.Controls.Add(this._okButton);
      this.Controls.Add(this._cancelButton);
      this.Controls.Add(this.label4);
      this.Controls.Add(this._referenceComboBox);
      this.Controls.Add(this._subTypeComboBox);
      this.Controls.Add(this._mainTypeComboBox);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SelectSignalType";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.NewSignalType_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    #endregion Private Methods
  }
}
