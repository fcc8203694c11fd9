/*
 * Shows sensors in a read-only grid of signal name, formatted impedance and status, with alternate
 * rows shaded and the status coloured by sensor state. Update rebinds the grid from a list and
 * keeps that list, because cell formatting finds each row's sensor by row index. Rows are built in
 * list order so those indexes match. One row at a time can be made bold by signal name, matched
 * after trimming and lowercasing, and the stored name lets the emphasis be removed later.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Core.Models;


namespace BraneRix.UI.Core
{
/// <summary>A widget for showing sensors (or in legacy terms electrodes). This class shows a list of sensors with extra information</summary>
public class ImpedanceList : DataGridView
{
   /// <summary>
   /// Kept in the same order as the bound rows; dgv_CellFormatting reads it by row index.
   /// </summary>
   private List<SensorView> _sensors;
   /// <summary>
   /// The trimmed, lowercased name of the bold row; an empty string means no row is emphasized.
   /// </summary>
   private string _emphasizedSignal = "";

   /// <summary>This creates a default <see cref="ImpedanceList"/></summary>
   public ImpedanceList()
   {
      ReadOnly = true;
      Dock = DockStyle.Fill;
      RowHeadersVisible = false;
      BackgroundColor = Color.White;
      CellBorderStyle = DataGridViewCellBorderStyle.None;
      // Clearing on every selection change keeps rows from showing as selected.
      SelectionChanged += ImpedanceList_SelectionChanged;
      AllowUserToResizeRows = false;
      AllowUserToResizeColumns = false;
      AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
      ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      CellFormatting += dgv_CellFormatting;
   } 

   /// <summary>This updates this widget</summary>
   /// <param name="sensors">The sensors to show.</param>
   public void Update(List<SensorView> sensors)
   {
      if (sensors != null)
      {
         // This is -1 when no row is displayed. Otherwise the old index is clamped to the new last
         // row.
         var retainScrollPosition = FirstDisplayedScrollingRowIndex;
         _sensors = sensors;
         DataSource = CreateTableData(sensors);
         if (retainScrollPosition > -1 && RowCount > 0)
            FirstDisplayedScrollingRowIndex = Math.Min(retainScrollPosition, RowCount - 1);

         if (Columns.Count == 3)
         {
            Columns["Signal"].HeaderText = Lorvitor.CommonStrings.Strings.Signal;
            Columns["Signal"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            Columns["Impedance"].HeaderText = Lorvitor.CommonStrings.Strings.Impedance;
            Columns["Impedance"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            Columns["State"].HeaderText = Lorvitor.CommonStrings.Strings.Status;
            Columns["State"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
         }
      }
   }
 
   /// <summary>This removes the emphasis from the emphasized row.</summary>
   public void RemoveRowEmphasizing()
   {
      if (!string.IsNullOrEmpty(_emphasizedSignal))
      {
         // Finds the first row that matches the stored name; when there is no match,
         // SetRowFontStyle does nothing.
         var row = Rows.Cast<DataGridViewRow>().FirstOrDefault(a => a.Cells["Signal"].Value.ToString().Trim().ToLower().Equals(_emphasizedSignal));
   
         SetRowFontStyle(row, FontStyle.Regular);
      }

      _emphasizedSignal = "";
   }
 
   /// <summary>This emphasizes the specified row in the list.</summary>
   /// <param name="sensorName">Name of the sensor.</param>
   public void EmphasizeRow( string sensorName )
   {
      _emphasizedSignal = sensorName.Trim().ToLower();
 
      var row = Rows.Cast<DataGridViewRow>().FirstOrDefault(a => a.Cells["Signal"].Value.ToString().Trim().ToLower().Equals(_emphasizedSignal));

      SetRowFontStyle(row,FontStyle.Bold);
   }
  
   private void SetRowFontStyle(DataGridViewRow row, FontStyle style)
   {
      if (row != null)
      {
         // Each cell gets a new Font built from the grid's font with the requested style.
         foreach (DataGridViewCell cell in row.Cells)
            cell.Style.Font = new Font(Font, style);
      }
   }
 
   // Prevents cells from getting selected...
   private void ImpedanceList_SelectionChanged(object sender, EventArgs e) => ClearSelection();
   
   private void dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
   {
      if (e.RowIndex % 2 == 0)
         e.CellStyle.BackColor = Color.WhiteSmoke;
      // Column 2 is State; its text colour comes from the matching sensor's state.
      if (e.ColumnIndex == 2)
      {
         var sensorView = _sensors[e.RowIndex];
         e.CellStyle.ForeColor = SensorView.SensorStateToColor(sensorView.Sensorstate);
      }
   }

   private List<object> CreateTableData(List<SensorView> sensors)
   {
      var rows = new List<object>();
      sensors.ForEach(a =>
      {
         var stateAsString = GetStringFromSensorState(a.Sensorstate);
         // Only the first part of the formatted pair is shown in the grid.
         var value = ImpedancePeriods.FormatImpedanceValue(a.Impedance, a.IsUnipolar).First;
         rows.Add(new {Signal = a.Label, Impedance = value, State = stateAsString});
      });
      return rows;
   }

   private string GetStringFromSensorState( SensorState sensorState)
   {
      // Any state not listed below shows as an empty status.
      var state = "";
      switch (sensorState)
      {
         case SensorState.Green:
            state = Lorvitor.CommonStrings.Strings.OK;
            break;
         case SensorState.Yellow:
            state = Lorvitor.CommonStrings.Strings.StatusFair;
            break;
         case SensorState.Red:
            state = Lorvitor.CommonStrings.Strings.StatusBad;
            break;
         case SensorState.Off:
            state = Lorvitor.CommonStrings.Strings.StatusOff;
            break;
      }

      return state;
   }
}
}
