/*
 * A WinForms control that edits a sheet's formatting: its name, watermarks, grid visibility and
 * colors, background and axis colors, and the indicator line's color, weight and visibility. The
 * constructor builds the controls and then copies the editor's current CanvasSheet values into
 * them through UpdateUI. Each change handler only records the new value in a nullable pending
 * field. ApplyValues later writes back just the pending fields that are set, so settings nobody
 * touched stay as they are on the sheet.
 */
#region Using Directives

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using BraneRix.SignalSheets.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion


namespace BraneRix.SignalSheets.Controls
{
  /// <summary>
  /// UI Control for editing generic signal sheet formatting properties such as background colors.
  /// </summary>
  [DesignTimeVisible(false)]
  public class SignalSheetPropertiesControl : UserControl
  {
    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public SignalSheetPropertiesControl(SheetFormattingEditor editor)
    {
      _editor = editor;

      // Must run before UpdateUI, which writes into the controls created here. Because handlers
      // are already wired, setting Text or Checked in UpdateUI can raise change events, so pending
      // fields may hold the sheet's own current values before any user edit.
      InitializeComponent();

      UpdateUI();

      // Replaces the designer's Black defaults with the colors of a fresh SignalSheetColors
      // instance. The reset button uses the same source.
      SignalSheetColors defaultColors = new SignalSheetColors();

      _backgroundButton.DefaultColor = defaultColors.BackgroundColor;
      _majorColorButton.DefaultColor = defaultColors.MajorGridColor;
      _minorColorButton.DefaultColor = defaultColors.MinorGridColor;
      _axisLineColorButton.DefaultColor = defaultColors.AxisLineColor;

      // Overview sheets currently don't have a way to compute scoring watermark.
      var sheet = (ISignalSheet)editor.Sheet;
      // If the sheet is null, the checkbox stays enabled. It is disabled only for a non-null
      // overview sheet.
      _drawScoringWatermark.Enabled = !(sheet != null && sheet.IsOverviewSheet);
    }

    #endregion


    #region Private Methods

    /// <summary>
    /// Loads every control from _editor.CanvasSheet. It does not touch the sheet itself.
    /// </summary>
    private void UpdateUI()
    {
      _sheetNameTextBox.Text = _editor.Sheet.Name;
      _drawScoringWatermark.Checked = _editor.CanvasSheet.ShowScoringWatermark;
      _drawEpochWatermark.Checked = _editor.CanvasSheet.ShowEpochWatermark;
      _drawMajorGrid.Checked = _editor.CanvasSheet.DrawMajorGrid;
      _drawMinorGrid.Checked = _editor.CanvasSheet.DrawMinorGrid;

      _majorColorButton.SelectedColor = _editor.CanvasSheet.Colors.MajorGridColor;
      _minorColorButton.SelectedColor = _editor.CanvasSheet.Colors.MinorGridColor;
      _axisLineColorButton.SelectedColor = _editor.CanvasSheet.Colors.AxisLineColor;
      _backgroundButton.SelectedColor = _editor.CanvasSheet.Colors.BackgroundColor;

      colorButton1.SelectedColor = _editor.CanvasSheet.IndicatorLineMetadata.Color;
      // This checkbox reports through Click, not CheckedChanged, so setting it here never records
      // a pending value.
      _alwaysVisibleCheckBox.Checked = _editor.CanvasSheet.IndicatorLineMetadata.AlwaysVisible;

      var lineWeights = new List<LineWeightData>
                        {
                          new LineWeightData
                          {
                            LineWeight = LineWeight.Regular,
                            Name = Strings.RegularWeightName
                          },

                          new LineWeightData
                          {
                            LineWeight = LineWeight.Bold,
                            Name = Strings.BoldWeightName
                          }
                        };

      _syncLineWeightComboBox.DataSource = lineWeights;
      // These strings must match the LineWeightData property names, because binding looks the
      // members up by name.
      _syncLineWeightComboBox.DisplayMember = @"Name";
      _syncLineWeightComboBox.ValueMember = @"LineWeight";

      // Widths above 1 show as Bold. For example, width 3 gives index 1 and width 1 gives index 0.
      // A width of 2 also shows as Bold and is saved back as 3 if the weight is applied.
      _syncLineWeightComboBox.SelectedIndex = _editor.CanvasSheet.IndicatorLineMetadata.Width > 1 ? 1 : 0;

      // This is needed because setting Checked to false on an unchecked box raises no
      // CheckedChanged. OnDrawMajorSelectedChanged would then never disable the minor checkbox.
      if (!_drawMajorGrid.Checked)
      {
        _drawMinorGrid.Enabled = false;
      }
    }

    #endregion


    /// <summary>
    /// Copies each pending value that is set onto CanvasSheet. Calling it twice reapplies the same
    /// values. Nothing clears the pending fields afterwards.
    /// </summary>
    public void ApplyValues()
    {
      if (_majorGridColorValue != null)
        _editor.CanvasSheet.Colors.MajorGridColor = _majorGridColorValue.Value;

      if (_minorGridColorValue != null)
        _editor.CanvasSheet.Colors.MinorGridColor = _minorGridColorValue.Value;

      if (_drawMajorGridValue != null)
        _editor.CanvasSheet.DrawMajorGrid = _drawMajorGridValue.Value;

      if (_drawMinorGridValue != null)
        _editor.CanvasSheet.DrawMinorGrid = _drawMinorGridValue.Value;

      if (_drawScoringWatermarkValue != null)
        _editor.CanvasSheet.ShowScoringWatermark = _drawScoringWatermarkValue.Value;

      if (_drawEpochWatermarkValue != null)
        _editor.CanvasSheet.ShowEpochWatermark = _drawEpochWatermarkValue.Value;

      // An empty name is not null, so clearing the text box renames the sheet to an empty string.
      if (_sheetNameValue != null)
        ((ISheet)_editor.CanvasSheet).Name = _sheetNameValue;

      if (_backgroundColorValue != null)
        _editor.CanvasSheet.Colors.BackgroundColor = _backgroundColorValue.Value;

      if (_axisLineColorValue != null) 
        _editor.CanvasSheet.Colors.AxisLineColor = _axisLineColorValue.Value;

      if (_syncLineColorValue != null)
        _editor.CanvasSheet.IndicatorLineMetadata.Color = _syncLineColorValue.Value;

      if (_lineWeightValue != null)
        _editor.CanvasSheet.IndicatorLineMetadata.Width = _lineWeightValue.Value == LineWeight.Bold ? 3 : 1;

      if (_syncLineAlwaysVisibleValue.HasValue)
        _editor.CanvasSheet.IndicatorLineMetadata.AlwaysVisible = _syncLineAlwaysVisibleValue.Value;
    }


    private void OnMinorColorChanged(object sender, EventArgs args)
    {
      _minorGridColorValue = _minorColorButton.SelectedColor;
    }


    private void OnSheetNameTextChanged(object sender, EventArgs e)
    {
      _sheetNameValue = _sheetNameTextBox.Text;
    }


    private void OnDrawMajorSelectedChanged(object sender, EventArgs e)
    {
      _drawMajorGridValue = _drawMajorGrid.Checked;
      // Keeps the rule that minor grid lines can only be toggled while major grid lines are drawn.
      // The minor checkbox's own checked state is left unchanged.
      _drawMinorGrid.Enabled = _drawMajorGrid.Checked;
    }


    private void OnDrawMinorsChecked(object sender, EventArgs e)
    {
      _drawMinorGridValue = _drawMinorGrid.Checked;
    }


    private void OnBackgroundColorChanged(object sender, EventArgs args)
    {
      _backgroundColorValue = _backgroundButton.SelectedColor;
    }


    private void OnSheetNameKeyDown(object sender, KeyEventArgs e)
    {
      // Return applies every pending value, not just the sheet name.
      if (e.KeyCode == Keys.Return)
      {
        ApplyValues();
      }
    }


    /// <summary>
    /// Resets only the four sheet colors and leaves the indicator line color alone. Pending values
    /// change only through the buttons' ColorChanged handlers, and the sheet itself is not changed
    /// until ApplyValues.
    /// </summary>
    private void _useDefaultColorsButton_Click(object sender, EventArgs e)
    {
      SignalSheetColors defaultColors = new SignalSheetColors();

      _majorColorButton.SelectedColor = defaultColors.MajorGridColor;
      _minorColorButton.SelectedColor = defaultColors.MinorGridColor;
      _backgroundButton.SelectedColor = defaultColors.BackgroundColor;
      _axisLineColorButton.SelectedColor = defaultColors.AxisLineColor;
    }


    private void OnAxisLineColorChanged(object sender, EventArgs args)
    {
      _axisLineColorValue = _axisLineColorButton.SelectedColor;
    }


    private void _drawScoringWatermark_CheckedChanged(object sender, EventArgs e)
    {
      _drawScoringWatermarkValue = _drawScoringWatermark.Checked;
    }


    private void OnMajorGridColorChanged(object sender, EventArgs e)
    {
      _majorGridColorValue = _majorColorButton.SelectedColor;
    }


    private void _drawEpochWatermark_CheckedChanged(object sender, EventArgs e)
    {
      _drawEpochWatermarkValue = _drawEpochWatermark.Checked;
    }


    /// <summary>
    /// colorButton1 is the indicator line color button placed in the line's table.
    /// _syncLineColorButton has no handler here.
    /// </summary>
    private void colorButton1_ColorChanged(object sender, EventArgs e)
    {
      _syncLineColorValue = colorButton1.SelectedColor;
    }

    private void _syncLineWeightComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Casts the bound LineWeightData item to read its weight.
      LineWeightData item = (LineWeightData)_syncLineWeightComboBox.SelectedItem;
      _lineWeightValue = item.LineWeight;
    }


    private void _alwaysVisibleCheckBox_Click(object sender, EventArgs e)
    {
      _syncLineAlwaysVisibleValue = _alwaysVisibleCheckBox.Checked;
    }


    private readonly SheetFormattingEditor _editor;

    /// <summary>
    /// Pending edits from here on: null means the user left the setting untouched, so ApplyValues
    /// skips it.
    /// </summary>
    private string _sheetNameValue;

    private Color? _backgroundColorValue;

    private Color? _axisLineColorValue;

    private Color? _majorGridColorValue;

    private Color? _minorGridColorValue;

    private bool? _drawMinorGridValue;

    private bool? _drawMajorGridValue;

    private bool? _drawScoringWatermarkValue;

    private bool? _drawEpochWatermarkValue;

    private Color? _syncLineColorValue;

    private LineWeight? _lineWeightValue;

    private bool? _syncLineAlwaysVisibleValue;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label _sheetNameLabel;
    private System.Windows.Forms.TextBox _sheetNameTextBox;
    private System.Windows.Forms.CheckBox _drawMajorGrid;
    private System.Windows.Forms.CheckBox _drawMinorGrid;
    private BraneRix.UI.Forms.Controls.ColorButton _backgroundButton;
    private BraneRix.UI.Forms.Controls.ColorButton _minorColorButton;
    private BraneRix.UI.Forms.Controls.ColorButton _majorColorButton;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button _useDefaultColorsButton;
    private System.Windows.Forms.Label label2;
    private BraneRix.UI.Forms.Controls.ColorButton _axisLineColorButton;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox _drawScoringWatermark;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.CheckBox _drawEpochWatermark;
    private System.Windows.Forms.GroupBox _syncLineGroupBox;
    private System.Windows.Forms.FlowLayoutPanel _syncLineFlowLayoutPanel;
    private System.Windows.Forms.TableLayoutPanel _syncLineTableLayoutPanel;
    private System.Windows.Forms.Label _syncLineColorLabel;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.CheckBox _alwaysVisibleCheckBox;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    private BraneRix.UI.Forms.Controls.ColorButton _syncLineColorButton;
    private System.Windows.Forms.Label _colorLabel;
    private System.Windows.Forms.Label _lineWeightLabel;
    private BraneRix.UI.Forms.Controls.ColorButton colorButton1;
    private System.Windows.Forms.ComboBox _syncLineWeightComboBox;
    private System.Windows.Forms.FlowLayoutPanel _sheetNameFlowLayoutPanel;
    private System.Windows.Forms.FlowLayoutPanel _watermarkFlowLayoutPanel;
    private System.Windows.Forms.FlowLayoutPanel _controlFlowLayoutPanel;
    private System.Windows.Forms.Panel _emptyPanelForFLPBug;

    /// <summary>
    /// Disposes the designer's component container only on an explicit dispose, then lets the base
    /// release the child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the control tree and loads text, sizes and images from the localized resources. It
    /// also subscribes every change handler. Layout is suspended while children are added and
    /// resumed at the end, inner panels first.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalSheetPropertiesControl));
      this._sheetNameLabel = new System.Windows.Forms.Label();
      this._sheetNameTextBox = new System.Windows.Forms.TextBox();
      this._drawMajorGrid = new System.Windows.Forms.CheckBox();
      this._drawMinorGrid = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this._useDefaultColorsButton = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this._minorColorButton = new BraneRix.UI.Forms.Controls.ColorButton();
      this._majorColorButton = new BraneRix.UI.Forms.Controls.ColorButton();
      this._axisLineColorButton = new BraneRix.UI.Forms.Controls.ColorButton();
      this._backgroundButton = new BraneRix.UI.Forms.Controls.ColorButton();
      this._drawScoringWatermark = new System.Windows.Forms.CheckBox();
      this._drawEpochWatermark = new System.Windows.Forms.CheckBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this._syncLineGroupBox = new System.Windows.Forms.GroupBox();
      this._syncLineFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this._syncLineTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this._colorLabel = new System.Windows.Forms.Label();
      this._lineWeightLabel = new System.Windows.Forms.Label();
      this.colorButton1 = new BraneRix.UI.Forms.Controls.ColorButton();
      this._syncLineWeightComboBox = new System.Windows.Forms.ComboBox();
      this._emptyPanelForFLPBug = new System.Windows.Forms.Panel();
      this._alwaysVisibleCheckBox = new System.Windows.Forms.CheckBox();
      this._syncLineColorLabel = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this._sheetNameFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this._watermarkFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this._syncLineColorButton = new BraneRix.UI.Forms.Controls.ColorButton();
      this._controlFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.groupBox1.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this._syncLineGroupBox.SuspendLayout();
      this._syncLineFlowLayoutPanel.SuspendLayout();
      this._syncLineTableLayoutPanel.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this._sheetNameFlowLayoutPanel.SuspendLayout();
      this._watermarkFlowLayoutPanel.SuspendLayout();
      this._controlFlowLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _sheetNameLabel
      // 
      resources.ApplyResources(this._sheetNameLabel, "_sheetNameLabel");
      this._sheetNameLabel.Name = "_sheetNameLabel";
      // 
      // _sheetNameTextBox
      // 
      resources.ApplyResources(this._sheetNameTextBox, "_sheetNameTextBox");
      this._sheetNameTextBox.Name = "_sheetNameTextBox";
      this._sheetNameTextBox.TextChanged += new System.EventHandler(this.OnSheetNameTextChanged);
      // 
      // _drawMajorGrid
      // 
      resources.ApplyResources(this._drawMajorGrid, "_drawMajorGrid");
      this._drawMajorGrid.Name = "_drawMajorGrid";
      this._drawMajorGrid.UseVisualStyleBackColor = true;
      this._drawMajorGrid.CheckedChanged += new System.EventHandler(this.OnDrawMajorSelectedChanged);
      // 
      // _drawMinorGrid
      // 
      resources.ApplyResources(this._drawMinorGrid, "_drawMinorGrid");
      this._drawMinorGrid.Name = "_drawMinorGrid";
      this._drawMinorGrid.UseVisualStyleBackColor = true;
      this._drawMinorGrid.CheckedChanged += new System.EventHandler(this.OnDrawMinorsChecked);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // _useDefaultColorsButton
      // 
      resources.ApplyResources(this._useDefaultColorsButton, "_useDefaultColorsButton");
      this._useDefaultColorsButton.Name = "_useDefaultColorsButton";
      this._useDefaultColorsButton.UseVisualStyleBackColor = true;
      this._useDefaultColorsButton.Click += new System.EventHandler(this._useDefaultColorsButton_Click);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.tableLayoutPanel1);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this._minorColorButton, 1, 3);
      this.tableLayoutPanel1.Controls.Add(this._majorColorButton, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this._drawMinorGrid, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this._axisLineColorButton, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this._backgroundButton, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this._drawMajorGrid, 0, 2);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // _minorColorButton
      // 
      this._minorColorButton.DefaultColor = System.Drawing.Color.Black;
      this._minorColorButton.Image = ((System.Drawing.Image)(resources.GetObject("_minorColorButton.Image")));
      resources.ApplyResources(this._minorColorButton, "_minorColorButton");
      this._minorColorButton.Name = "_minorColorButton";
      this._minorColorButton.SelectedColor = System.Drawing.Color.Black;
      this._minorColorButton.ColorChanged += new System.EventHandler(this.OnMinorColorChanged);
      // 
      // _majorColorButton
      // 
      this._majorColorButton.DefaultColor = System.Drawing.Color.Black;
      this._majorColorButton.Image = ((System.Drawing.Image)(resources.GetObject("_majorColorButton.Image")));
      resources.ApplyResources(this._majorColorButton, "_majorColorButton");
      this._majorColorButton.Name = "_majorColorButton";
      this._majorColorButton.SelectedColor = System.Drawing.Color.Black;
      this._majorColorButton.ColorChanged += new System.EventHandler(this.OnMajorGridColorChanged);
      // 
      // _axisLineColorButton
      // 
      this._axisLineColorButton.DefaultColor = System.Drawing.Color.Black;
      this._axisLineColorButton.Image = ((System.Drawing.Image)(resources.GetObject("_axisLineColorButton.Image")));
      resources.ApplyResources(this._axisLineColorButton, "_axisLineColorButton");
      this._axisLineColorButton.Name = "_axisLineColorButton";
      this._axisLineColorButton.SelectedColor = System.Drawing.Color.Black;
      this._axisLineColorButton.ColorChanged += new System.EventHandler(this.OnAxisLineColorChanged);
      // 
      // _backgroundButton
      // 
      this._backgroundButton.DefaultColor = System.Drawing.Color.Black;
      this._backgroundButton.Image = ((System.Drawing.Image)(resources.GetObject("_backgroundButton.Image")));
      resources.ApplyResources(this._backgroundButton, "_backgroundButton");
      this._backgroundButton.Name = "_backgroundButton";
      this._backgroundButton.SelectedColor = System.Drawing.Color.Black;
      this._backgroundButton.ColorChanged += new System.EventHandler(this.OnBackgroundColorChanged);
      // 
      // _drawScoringWatermark
      // 
      resources.ApplyResources(this._drawScoringWatermark, "_drawScoringWatermark");
      this._drawScoringWatermark.Name = "_drawScoringWatermark";
      this._drawScoringWatermark.UseVisualStyleBackColor = true;
      this._drawScoringWatermark.CheckedChanged += new System.EventHandler(this._drawScoringWatermark_CheckedChanged);
      // 
      // _drawEpochWatermark
      // 
      resources.ApplyResources(this._drawEpochWatermark, "_drawEpochWatermark");
      this._drawEpochWatermark.Name = "_drawEpochWatermark";
      this._drawEpochWatermark.UseVisualStyleBackColor = true;
      this._drawEpochWatermark.CheckedChanged += new System.EventHandler(this._drawEpochWatermark_CheckedChanged);
      // 
      // tableLayoutPanel2
      // 
      resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
      this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this._useDefaultColorsButton, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this._syncLineGroupBox, 1, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      // 
      // _syncLineGroupBox
      // 
      resources.ApplyResources(this._syncLineGroupBox, "_syncLineGroupBox");
      this._syncLineGroupBox.Controls.Add(this._syncLineFlowLayoutPanel);
      this._syncLineGroupBox.Name = "_syncLineGroupBox";
      this._syncLineGroupBox.TabStop = false;
      // 
      // _syncLineFlowLayoutPanel
      // 
      resources.ApplyResources(this._syncLineFlowLayoutPanel, "_syncLineFlowLayoutPanel");
      this._syncLineFlowLayoutPanel.Controls.Add(this._syncLineTableLayoutPanel);
      this._syncLineFlowLayoutPanel.Controls.Add(this._emptyPanelForFLPBug);
      this._syncLineFlowLayoutPanel.Controls.Add(this._alwaysVisibleCheckBox);
      this._syncLineFlowLayoutPanel.Name = "_syncLineFlowLayoutPanel";
      // 
      // _syncLineTableLayoutPanel
      // 
      resources.ApplyResources(this._syncLineTableLayoutPanel, "_syncLineTableLayoutPanel");
      this._syncLineTableLayoutPanel.Controls.Add(this._colorLabel, 0, 0);
      this._syncLineTableLayoutPanel.Controls.Add(this._lineWeightLabel, 0, 1);
      this._syncLineTableLayoutPanel.Controls.Add(this.colorButton1, 1, 0);
      this._syncLineTableLayoutPanel.Controls.Add(this._syncLineWeightComboBox, 1, 1);
      this._syncLineFlowLayoutPanel.SetFlowBreak(this._syncLineTableLayoutPanel, true);
      this._syncLineTableLayoutPanel.Name = "_syncLineTableLayoutPanel";
      // 
      // _colorLabel
      // 
      resources.ApplyResources(this._colorLabel, "_colorLabel");
      this._colorLabel.Name = "_colorLabel";
      // 
      // _lineWeightLabel
      // 
      resources.ApplyResources(this._lineWeightLabel, "_lineWeightLabel");
      this._lineWeightLabel.Name = "_lineWeightLabel";
      // 
      // colorButton1
      // 
      this.colorButton1.DefaultColor = System.Drawing.Color.Black;
      this.colorButton1.Image = ((System.Drawing.Image)(resources.GetObject("colorButton1.Image")));
      resources.ApplyResources(this.colorButton1, "colorButton1");
      this.colorButton1.Name = "colorButton1";
      this.colorButton1.SelectedColor = System.Drawing.Color.Black;
      this.colorButton1.ColorChanged += new System.EventHandler(this.colorButton1_ColorChanged);
      // 
      // _syncLineWeightComboBox
      // 
      this._syncLineWeightComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._syncLineWeightComboBox.FormattingEnabled = true;
      resources.ApplyResources(this._syncLineWeightComboBox, "_syncLineWeightComboBox");
      this._syncLineWeightComboBox.Name = "_syncLineWeightComboBox";
      this._syncLineWeightComboBox.SelectedIndexChanged += new System.EventHandler(this._syncLineWeightComboBox_SelectedIndexChanged);
      // 
      // _emptyPanelForFLPBug
      // 
      resources.ApplyResources(this._emptyPanelForFLPBug, "_emptyPanelForFLPBug");
      this._emptyPanelForFLPBug.Name = "_emptyPanelForFLPBug";
      // 
      // _alwaysVisibleCheckBox
      // 
      resources.ApplyResources(this._alwaysVisibleCheckBox, "_alwaysVisibleCheckBox");
      this._alwaysVisibleCheckBox.Name = "_alwaysVisibleCheckBox";
      this._alwaysVisibleCheckBox.UseVisualStyleBackColor = true;
      this._alwaysVisibleCheckBox.Click += new System.EventHandler(this._alwaysVisibleCheckBox_Click);
      // 
      // _syncLineColorLabel
      // 
      resources.ApplyResources(this._syncLineColorLabel, "_syncLineColorLabel");
      this._syncLineColorLabel.Name = "_syncLineColorLabel";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // tableLayoutPanel3
      // 
      resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
      this.tableLayoutPanel3.Controls.Add(this._syncLineColorLabel, 0, 0);
      this.tableLayoutPanel3.Controls.Add(this.label4, 0, 1);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      // 
      // _sheetNameFlowLayoutPanel
      // 
      resources.ApplyResources(this._sheetNameFlowLayoutPanel, "_sheetNameFlowLayoutPanel");
      this._sheetNameFlowLayoutPanel.Controls.Add(this._sheetNameLabel);
      this._sheetNameFlowLayoutPanel.Controls.Add(this._sheetNameTextBox);
      this._sheetNameFlowLayoutPanel.Name = "_sheetNameFlowLayoutPanel";
      // 
      // _watermarkFlowLayoutPanel
      // 
      resources.ApplyResources(this._watermarkFlowLayoutPanel, "_watermarkFlowLayoutPanel");
      this._watermarkFlowLayoutPanel.Controls.Add(this._drawScoringWatermark);
      this._watermarkFlowLayoutPanel.Controls.Add(this._drawEpochWatermark);
      this._watermarkFlowLayoutPanel.Name = "_watermarkFlowLayoutPanel";
      // 
      // _syncLineColorButton
      // 
      this._syncLineColorButton.DefaultColor = System.Drawing.Color.Black;
      this._syncLineColorButton.Image = ((System.Drawing.Image)(resources.GetObject("_syncLineColorButton.Image")));
      resources.ApplyResources(this._syncLineColorButton, "_syncLineColorButton");
      this._syncLineColorButton.Name = "_syncLineColorButton";
      this._syncLineColorButton.SelectedColor = System.Drawing.Color.Black;
      // 
      // _controlFlowLayoutPanel
      // 
      resources.ApplyResources(this._controlFlowLayoutPanel, "_controlFlowLayoutPanel");
      this._controlFlowLayoutPanel.Controls.Add(this._sheetNameFlowLayoutPanel);
      this._controlFlowLayoutPanel.Controls.Add(this._watermarkFlowLayoutPanel);
      this._controlFlowLayoutPanel.Controls.Add(this.tableLayoutPanel2);
      this._controlFlowLayoutPanel.Name = "_controlFlowLayoutPanel";
      // 
      // SignalSheetPropertiesControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._controlFlowLayoutPanel);
      this.Name = "SignalSheetPropertiesControl";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this._syncLineGroupBox.ResumeLayout(false);
      this._syncLineGroupBox.PerformLayout();
      this._syncLineFlowLayoutPanel.ResumeLayout(false);
      this._syncLineFlowLayoutPanel.PerformLayout();
      this._syncLineTableLayoutPanel.ResumeLayout(false);
      this._syncLineTableLayoutPanel.PerformLayout();
      this.tableLayoutPanel3.ResumeLayout(false);
      this.tableLayoutPanel3.PerformLayout();
      this._sheetNameFlowLayoutPanel.ResumeLayout(false);
      this._sheetNameFlowLayoutPanel.PerformLayout();
      this._watermarkFlowLayoutPanel.ResumeLayout(false);
      this._watermarkFlowLayoutPanel.PerformLayout();
      this._controlFlowLayoutPanel.ResumeLayout(false);
      this._controlFlowLayoutPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
