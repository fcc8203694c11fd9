/*
 * Edits the settings of a signal-view sub-report, which are held in a PropertyBag under the keys
 * in Schema. The host sets DataSource and Workspace. On Load the control fills the group and type
 * lists from the workspace, then FillInSavedValues copies the bag's values into the controls.
 * Apply writes the controls back into the bag. Labels live as ListView items whose Tag holds a
 * LabelEntry, and they are stored in the bag as one XML string. Many edits raise DataSourceChanged
 * so the host can notice changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Utilities = BraneRix.ComponentModel.Utilities;
using BraneRix.DataEngine;
using BraneRix.ReportingSheets.Properties;
using BraneRix.UI.Forms.Controls;


namespace BraneRix.ReportingSheets
{
 public partial class SignalViewSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
 {
  /// <summary>
  /// Key names used in the property bag, plus the default text that the constructor puts into the
  /// three numeric boxes.
  /// </summary>
  internal static class Schema
  {
   internal const string UseSignalGroup = "UseSignalGroup";
   internal const string InputSignalGroup = "InputSignalGroup";
   internal const string InputSignalType = "InputSignalType";
   internal const string GraphHeight = "GraphHeight";
   internal const string SignalColor = "SignalColor";
   internal const string AutoScale = "AutoScale"; 
   internal const string AxisLow = "AxisLow";
   internal const string AxisHigh = "AxisHigh";
   /// <summary>
   /// These are strings because they go straight into text boxes; FillInSavedValues replaces them
   /// when the bag holds a typed value.
   /// </summary>
   internal const string GraphHeightValue= "100";
   internal const string AxisLowValue = "0";
   internal const string AxisHighValue = "1";
   internal const string ShowMinMaxValues = "ShowMinMaxValues";

   internal const string EnableLabels = "EnableLabels";
   internal const string Labels = "Labels";
  }

  /// <summary>
  /// One named numeric label; each list view item carries one in its Tag.
  /// </summary>
  internal class LabelEntry
  {
   public string Label { get; set; }
   public double Value { get; set; }

   /// <summary>
   /// SecurityElement.Escape keeps characters like &lt; and &amp; in the label from breaking the
   /// markup. The value's text must stay readable by LocaleIndependentDouble in FromXML, or a saved
   /// value cannot be read back.
   /// </summary>
   public string ToXML()
   {
    return string.Format("<LabelEntry><Label>{0}</Label><Value>{1}</Value></LabelEntry>",
      SecurityElement.Escape(Label), Utilities.DoubleValueToString(Value));
   }

   /// <summary>
   /// Returns null when either child element is missing, and GetEntries skips those nodes.
   /// </summary>
   public static LabelEntry FromXML(XmlNode node)
   {
    if (node["Label"] != null && node["Value"] != null)
    {
     LabelEntry entry = new LabelEntry();
     entry.Label = node["Label"].InnerText;
     entry.Value = Utilities.LocaleIndependentDouble(node["Value"].InnerText);
     return entry;
    }
    return null;
   }

   /// <summary>
   /// Reads only direct LabelEntry children of the root, whatever the root is named; for example
   /// "&lt;LabelEntries&gt;&lt;LabelEntry&gt;&lt;Label&gt;a&lt;/Label&gt;&lt;Value&gt;1&lt;/Value&gt;&lt;/LabelEntry&gt;&lt;/LabelEntries&gt;"
   /// gives one entry. Any exception is swallowed. Unparsable or empty XML gives an empty array. A
   /// failure partway through returns the entries collected so far.
   /// </summary>
   public static LabelEntry[] GetEntries(string xml)
   {
    List<LabelEntry> entries = new List<LabelEntry>();
    try
    {
     XmlDocument doc = new XmlDocument();
     // With no resolver, the document's external references are not fetched while loading.
     doc.XmlResolver = null;
     doc.LoadXml(xml);
     XmlNodeList nodes = doc.DocumentElement.SelectNodes("./LabelEntry");
     foreach (XmlNode node in nodes)
     {
      LabelEntry entry = LabelEntry.FromXML(node);
      if (entry != null)
      {
       entries.Add(entry);
      }
     }
    }
    catch
    {
    }

    return entries.ToArray();
   }

   /// <summary>
   /// An empty array gives "&lt;LabelEntries&gt;&lt;/LabelEntries&gt;", which GetEntries reads back
   /// as no entries.
   /// </summary>
   public static string GetEntriesXML(LabelEntry[] entries)
   {
    StringBuilder builder = new StringBuilder();
    builder.Append("<LabelEntries>");
    foreach (LabelEntry entry in entries)
    {
     builder.Append(entry.ToXML());
    }
    builder.Append("</LabelEntries>");
    return builder.ToString();
   }
  }


  /// <summary>
  /// Stays null until the host sets Workspace; the load handler does nothing without it.
  /// </summary>
  private IWorkspace _workspace = null;
  /// <summary>
  /// Read by FillInSavedValues and written by Apply; the DataSource setter can replace it with the
  /// host's bag.
  /// </summary>
  private PropertyBag _properties = new PropertyBag();

  /// <summary>
  /// Each assignment below fires its change handler. Checking the group radio button enables the
  /// group combo and disables the type combo. Checking auto-scale disables both axis boxes.
  /// </summary>
  public SignalViewSubReportEditor()
  {
   InitializeComponent();

   _graphHeightTextBox.Text = Schema.GraphHeightValue;
   _valueAxisHighTextBox.Text = Schema.AxisHighValue;
   _valueAxisLowTextBox.Text = Schema.AxisLowValue;
   _autoScaleCheckBox.Checked = true;
   _signalGroupRadioButton.Checked = true;
   _showMinMaxValues.Checked = false;

  

  }
  public bool CanClose
  {
   get { return true; }
  }

  public bool HasInfo
  {
   get { return false; }
  }

  public int HelpID
  {
   get { return 0; }
  }

  public bool ShowNumber
  {
   get { return true; }
  }

  public bool CanCollapse
  {
   get { return true; }
  }

  public event EventHandler DataSourceChanged;

  bool ITaskControl.Closing()
  {
   return true;
  }

  /// <summary>
  /// Copies control state into the bag. The group name, height and axis values are written only
  /// when a group is selected or the text parses. Otherwise the bag keeps its earlier value for
  /// that key.
  /// </summary>
  void ITaskControl.Apply()
  {
   _properties[Schema.UseSignalGroup] = _signalGroupRadioButton.Checked;
   if (_signalGroupBomboBox.SelectedItem != null)
   {
    _properties[Schema.InputSignalGroup] = ((ISignalGroup)_signalGroupBomboBox.SelectedItem).Name;
   }
   // Taken from Text rather than SelectedItem, so text typed into the combo is stored as is.
   _properties[Schema.InputSignalType] = _signalTypeComboBox.Text;

   int height;
   if (Int32.TryParse(_graphHeightTextBox.Text, out height))
   {
    _properties[Schema.GraphHeight] = height;
   }
   // Stored as an HTML colour string, which FillInSavedValues turns back with
   // ColorTranslator.FromHtml.
   _properties[Schema.SignalColor] = System.Drawing.ColorTranslator.ToHtml(_signalColorButton.SelectedColor);
   _properties[Schema.AutoScale] = _autoScaleCheckBox.Checked;
   _properties[Schema.ShowMinMaxValues] = _showMinMaxValues.Checked;

   double axisVal;
   if (Utilities.TryParseInvariant(_valueAxisHighTextBox.Text, out axisVal))
   {
    _properties[Schema.AxisHigh] = axisVal;
   }
   if (Utilities.TryParseInvariant(_valueAxisLowTextBox.Text, out axisVal))
   {
    _properties[Schema.AxisLow] = axisVal;
   }

   LabelEntry[] entries = GetEntries();
   _properties[Schema.Labels] = LabelEntry.GetEntriesXML(entries);
   _properties[Schema.EnableLabels] = _enableLabelsCheckbox.Checked;
  }

  /// <summary>
  /// The setter ignores any value that is not a PropertyBag, including null, and keeps the current
  /// bag.
  /// </summary>
  public object DataSource
  {
   get
   {
    return _properties;
   }
   set
   {
    PropertyBag properties = value as PropertyBag;
    if (properties != null)
    {
     _properties = properties;
    }
   }
  }

  public IWorkspace Workspace
  {
   get
   {
    return _workspace;
   }
   set
   {
    _workspace = value;
   }
  }

  public void RaiseDataSourceChangedEvent()
  {
   if (DataSourceChanged != null)
   {
    DataSourceChanged(this, EventArgs.Empty);
   }
  }

  /// <summary>
  /// Both lists must be filled before FillInSavedValues, so that the saved group can be matched
  /// against the combo items. Setting the recorded-only checkbox fires its handler, which already
  /// fills the type list once.
  /// </summary>
  private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
  {
   if (_workspace != null)
   {
    SuspendLayout();
    _showOnlyRecordedSignalsCheckBox.Enabled = _workspace.IsLoaded;
    _showOnlyRecordedSignalsCheckBox.Checked = _workspace.IsLoaded;
    PopulateSignalGroups();
    PopulateSignalTypes();
    ResumeLayout();

    FillInSavedValues();
   }
  }

  /// <summary>
  /// Each key is applied only when the bag holds it with the expected type; otherwise the control
  /// keeps its default.
  /// </summary>
  private void FillInSavedValues()
  {
   if (_properties.ValueExists(Schema.UseSignalGroup, typeof(bool)))
   {
    bool useGroup = (bool)_properties[Schema.UseSignalGroup];
    if (useGroup)
    {
     _signalGroupRadioButton.Checked = true;
    }
    else
    {
     _signalTypeRadioButton.Checked = true;
    }
   }
   if (_properties.ValueExists(Schema.InputSignalGroup, typeof(string)))
   {
    string signalGroupName = (string)_properties[Schema.InputSignalGroup];
    // A group name no longer found falls back to the first group, when there is one.
    ISignalGroup group = _workspace.Application.SignalTypes.Groups.Find(signalGroupName);
    if (group != null)
    {
     _signalGroupBomboBox.SelectedItem = group;
    }
    else if (_signalGroupBomboBox.Items.Count > 0)
    {
     _signalGroupBomboBox.SelectedIndex = 0;
    }

   }
   if (_properties.ValueExists(Schema.InputSignalType, typeof(string)))
   {
    string signalType = (string)_properties[Schema.InputSignalType];
    if (!String.IsNullOrEmpty(signalType))
    {
     _signalTypeComboBox.Text = signalType;
    }
   }
   if (_properties.ValueExists(Schema.SignalColor, typeof(string)))
   {
    string colorStr = (string)_properties[Schema.SignalColor];
    if (!String.IsNullOrEmpty(colorStr))
    {
     Color signalColor = ColorTranslator.FromHtml(colorStr);
     _signalColorButton.SelectedColor = signalColor;
    }
   }
   if (_properties.ValueExists(Schema.GraphHeight, typeof(int)))
   {
    int height = (int)_properties[Schema.GraphHeight];
    // Bounds are exclusive: a stored height of 10 or 2000 is ignored and the box keeps "100".
    if (height > 10 && height < 2000)
    {
     _graphHeightTextBox.Text = height.ToString();
    }
   }
   if (_properties.ValueExists(Schema.AutoScale, typeof(bool)))
   {
    _autoScaleCheckBox.Checked = (bool)_properties[Schema.AutoScale];
   }
   if (_properties.ValueExists(Schema.ShowMinMaxValues, typeof(bool)))
   {
    _showMinMaxValues.Checked = (bool)_properties[Schema.ShowMinMaxValues];
   }
   if (_properties.ValueExists(Schema.AxisHigh, typeof(double)))
   {
    double axisHigh = (double)_properties[Schema.AxisHigh];
    _valueAxisHighTextBox.Text = axisHigh.ToString();
   }
   if (_properties.ValueExists(Schema.AxisLow, typeof(double)))
   {
    double axisLow = (double)_properties[Schema.AxisLow];
    _valueAxisLowTextBox.Text = axisLow.ToString();
   }

   if (_properties.ValueExists(Schema.EnableLabels, typeof(bool)))
   {
    _enableLabelsCheckbox.Checked = (bool)_properties[Schema.EnableLabels];
   }
   if (_properties.ValueExists(Schema.Labels, typeof(string)))
   {
    PopulateLabels((string)_properties[Schema.Labels]);
   }
  }

  /// <summary>
  /// Appends to the list without clearing it. Each item keeps its LabelEntry in Tag, where
  /// GetEntries reads it back.
  /// </summary>
  private void PopulateLabels(string labelsXML)
  {
   LabelEntry[] entries = LabelEntry.GetEntries(labelsXML);
   foreach (LabelEntry entry in entries)
   {
    ListViewItem item = new ListViewItem();
    item.Text = entry.Label;
    item.SubItems.Add(entry.Value.ToString());
    item.Tag = entry;
    _labelListView.Items.Add(item);
   }
  }

  /// <summary>
  /// Lists the types of recorded signals only when a recording is loaded, has signals and the
  /// checkbox is checked. Otherwise it lists every type the application knows.
  /// </summary>
  private void PopulateSignalTypes()
  {
   _signalTypeComboBox.Items.Clear();
   if (_workspace.IsLoaded && _workspace.Recording.Signals.Count > 0 &&
     _showOnlyRecordedSignalsCheckBox.Checked)
   {
    foreach (ISignal signal in _workspace.Recording.Signals)
    {
     _signalTypeComboBox.Items.Add(signal.Info.Type);
    }
   }
   else
   {
    _signalTypeComboBox.Items.AddRange(_workspace.Application.SignalTypes.Types);
   }
  }

  /// <summary>
  /// Adds the group objects themselves, so Apply can cast SelectedItem back to ISignalGroup and
  /// FillInSavedValues can select the object returned by Find.
  /// </summary>
  private void PopulateSignalGroups()
  {
   _signalGroupBomboBox.Items.Clear();
   foreach (ISignalGroup group in _workspace.Application.SignalTypes.Groups)
   {
    _signalGroupBomboBox.Items.Add(group);
   }
  }

  private void _showOnlyRecordedSignalsCheckBox_CheckedChanged(object sender, EventArgs e)
  {
   PopulateSignalTypes();
  }

  /// <summary>
  /// Manual axis bounds are editable only while auto-scale is off; Apply still stores them either
  /// way.
  /// </summary>
  private void _autoScaleCheckBox_CheckedChanged(object sender, EventArgs e)
  {
   _valueAxisLowTextBox.Enabled = !_autoScaleCheckBox.Checked;
   _valueAxisHighTextBox.Enabled = !_autoScaleCheckBox.Checked;
   RaiseDataSourceChangedEvent();
  }

  private void _signalGroupRadioButton_CheckedChanged(object sender, EventArgs e)
  {
   if (_signalGroupRadioButton.Checked)
   {
    _signalGroupBomboBox.Enabled = true;
    _signalTypeComboBox.Enabled = false;
   }
   else
   {
    _signalGroupBomboBox.Enabled = false;
    _signalTypeComboBox.Enabled = true;
   }
   RaiseDataSourceChangedEvent();
  }

  /// <summary>
  /// Accepts 11 to 1999. For example "2000" sets the range message built from 10 and 2000, and
  /// "abc" sets the invalid-value message. Setting Cancel keeps focus in the box.
  /// </summary>
  private void _graphHeightTextBox_Validating(object sender, CancelEventArgs e)
  {
   int height;
   if (Int32.TryParse(_graphHeightTextBox.Text, out height))
   {
    if (height > 10 && height < 2000)
    {
     // ErrorProvider.Clear removes the errors on every control, not only this box.
     _errorProvider.Clear();
    }
    else
    {
     _errorProvider.SetError(_graphHeightTextBox,
        String.Format(Strings.ValueRangeError, 10, 2000));
     e.Cancel = true;
    }
   }
   else
   {
    _errorProvider.SetError(_graphHeightTextBox, Strings.InvalidValue);
    e.Cancel = true;
   }
  }

  /// <summary>
  /// Any number parsed with the invariant culture passes; it is not compared with the low bound.
  /// </summary>
  private void _valueAxisHighTextBox_Validating(object sender, CancelEventArgs e)
  {
   double axisVal;
   if (Utilities.TryParseInvariant(_valueAxisHighTextBox.Text, out axisVal))
   {
    _errorProvider.Clear();
   }
   else
   {
    _errorProvider.SetError(_valueAxisHighTextBox, Strings.InvalidValue);
    e.Cancel = true;
   }
  }

  private void _valueAxisLowTextBox_Validating(object sender, CancelEventArgs e)
  {
   double axisVal;
   if (Utilities.TryParseInvariant(_valueAxisLowTextBox.Text, out axisVal))
   {
    _errorProvider.Clear();
   }
   else
   {
    _errorProvider.SetError(_valueAxisLowTextBox, Strings.InvalidValue);
    e.Cancel = true;
   }
  }

  /// <summary>
  /// Each of these handlers only forwards the change to DataSourceChanged listeners.
  /// </summary>
  private void _signalGroupBomboBox_SelectedIndexChanged(object sender, EventArgs e)
  {
   RaiseDataSourceChangedEvent();
  }

  private void _signalTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
  {
   RaiseDataSourceChangedEvent();
  }

  private void _graphHeightTextBox_TextChanged(object sender, EventArgs e)
  {
   RaiseDataSourceChangedEvent();
  }

  private void _valueAxisHighTextBox_TextChanged(object sender, EventArgs e)
  {
   RaiseDataSourceChangedEvent();
  }

  private void _valueAxisLowTextBox_TextChanged(object sender, EventArgs e)
  {
   RaiseDataSourceChangedEvent();
  }

  private void _signalColorButton_ColorChanged(object sender, EventArgs e)
  {
   RaiseDataSourceChangedEvent();
  }

  /// <summary>
  /// The list and its action buttons are usable only while labels are enabled.
  /// </summary>
  private void _enableLabelsCheckbox_CheckedChanged(object sender, EventArgs e)
  {
   _labelListView.Enabled = _enableLabelsCheckbox.Checked;
   _labelActionsFlowPanel.Enabled = _enableLabelsCheckbox.Checked;
   RaiseDataSourceChangedEvent();
  }

  /// <summary>
  /// MultiSelect is off, so at most one item is selected; edit and delete need one.
  /// </summary>
  private void _labelListView_SelectedIndexChanged(object sender, EventArgs e)
  {
   bool selection = _labelListView.SelectedItems.Count > 0;
   _editLabelButton.Enabled = selection;
   _deleteLabelButton.Enabled = selection;
  }

  /// <summary>
  /// The dialog starts with an empty label and a value of 0; on OK a new item is added with a fresh
  /// LabelEntry in Tag.
  /// </summary>
  private void _addLabelButton_Click(object sender, EventArgs e)
  {
   using (LabelEntryDialog dlg = new LabelEntryDialog(String.Empty,0))
   {
    if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
    {
     ListViewItem item = new ListViewItem();
     item.Text = dlg.Label;
     item.SubItems.Add(dlg.Value.ToString());
     item.Tag = new LabelEntry { Label = dlg.Label, Value = dlg.Value };
     _labelListView.Items.Add(item);
    }
   }
  }

  /// <summary>
  /// Updates the same LabelEntry object held in Tag, so GetEntries sees the change; SubItems[1] is
  /// the value column.
  /// </summary>
  private void _editLabelButton_Click(object sender, EventArgs e)
  {
   if (_labelListView.SelectedItems.Count == 0)
   {
    return;
   }
   LabelEntry entry = _labelListView.SelectedItems[0].Tag as LabelEntry;
   if (entry == null)
   {
    return;
   }
   using (LabelEntryDialog dlg = new LabelEntryDialog(entry.Label, entry.Value))
   {
    if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
    {
     entry.Label = dlg.Label;
     entry.Value = dlg.Value;
     ListViewItem item = _labelListView.SelectedItems[0];
     item.Text = entry.Label;
     item.SubItems[1].Text = entry.Value.ToString();
    }
   }
  }

  private void _deleteLabelButton_Click(object sender, EventArgs e)
  {
   if (_labelListView.SelectedItems.Count == 0)
   {
    return;
   }
   _labelListView.SelectedItems[0].Remove();
  }

  /// <summary>
  /// Returns entries in list order, for Apply to serialize.
  /// </summary>
  private LabelEntry[] GetEntries()
  {
   List<LabelEntry> entries = new List<LabelEntry>();
   foreach (ListViewItem item in _labelListView.Items)
   {
    entries.Add(item.Tag as LabelEntry);
   }
   return entries.ToArray();
  }
 }
}
