/*
 * Lays out one fixed report section that tabulates cardiac events from a sleep study and fills in
 * its figures each time the section formats. The layout has a caption column, a centred value
 * column headed "Count", and a third column for each event's longest or extreme value, framed by
 * drawn lines. The host report must assign StatsInPeriod and Context before rendering. OnFormat
 * reads the in-bed statistics from StatsInPeriod and finds the heart-rate signal through Context.
 * It then counts marker periods per arrhythmia type and writes each result into a label. While
 * counting, it builds up a type expression, and its complement yields the "Other Arrhythmia"
 * count, so each period falls in only one row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ParameterLibrary;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BraneRix.PSGReportParts.AASM
{
    /// <summary>
    /// Summary description for AasmCardiacEvents.
    /// </summary>
    public class AasmCardiacEvents : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        #region Designer code

        /// <summary>
        /// Single detail section that holds every control of this part; OnFormat is attached to its
        /// Format event.
        /// </summary>
        private Detail detail;
        /// <summary>
        /// textBox1 to textBox10 are fixed captions whose text is set here and never changed, so
        /// renaming a row means editing the caption text in InitializeComponent.
        /// </summary>
        private DataDynamics.ActiveReports.TextBox textBox1;
        private DataDynamics.ActiveReports.TextBox textBox2;
        private DataDynamics.ActiveReports.TextBox textBox3;
        private DataDynamics.ActiveReports.TextBox textBox4;
        private DataDynamics.ActiveReports.Label label1;
        private DataDynamics.ActiveReports.TextBox textBox5;
        private DataDynamics.ActiveReports.TextBox textBox6;
        /// <summary>
        /// The underscore-prefixed labels are the value cells that OnFormat overwrites; each sits
        /// on the same Top as its caption so the two read as one row.
        /// </summary>
        private DataDynamics.ActiveReports.Label _averageHeartRateInSleep;
        private DataDynamics.ActiveReports.Label _highestHeartRateInSleep;
        private DataDynamics.ActiveReports.Label _highestHeartRate;
        private DataDynamics.ActiveReports.Label _asystoleCount;
        private DataDynamics.ActiveReports.Label _bradycardiaCount;
        private DataDynamics.ActiveReports.Label _sinusTachycardiaCount;
        private DataDynamics.ActiveReports.TextBox textBox7;
        private DataDynamics.ActiveReports.TextBox textBox8;
        private DataDynamics.ActiveReports.TextBox textBox9;
        private DataDynamics.ActiveReports.Label _narrowTachycardiaCount;
        private DataDynamics.ActiveReports.Label _wideTachycardiaCount;
        private DataDynamics.ActiveReports.Label _atrialFibrillationCount;
        private DataDynamics.ActiveReports.TextBox textBox10;
        private DataDynamics.ActiveReports.Label _otherArrhythmiaCount;
        /// <summary>
        /// The longest, lowest and highest labels form the third column and carry both their
        /// caption word and the value, because OnFormat writes the whole string through a format
        /// resource.
        /// </summary>
        private DataDynamics.ActiveReports.Label _asystoleLongest;
        private DataDynamics.ActiveReports.Label _bradycardiaLowest;
        private DataDynamics.ActiveReports.Label _sinusTachycardiaHighest;
        private DataDynamics.ActiveReports.Label _narrowTachycardiaHighest;
        private DataDynamics.ActiveReports.Label _wideTachycardiaHighest;
        /// <summary>
        /// The eight lines only draw the table frame; none is read or changed after layout, so
        /// moving a row means moving the matching line ends by hand.
        /// </summary>
        private DataDynamics.ActiveReports.Line line1;
        private DataDynamics.ActiveReports.Line line2;
        private DataDynamics.ActiveReports.Line line3;
        private DataDynamics.ActiveReports.Line line4;
        private DataDynamics.ActiveReports.Line line5;
        private DataDynamics.ActiveReports.Line line6;
        private DataDynamics.ActiveReports.Line line7;
        private DataDynamics.ActiveReports.Line line8;

        /// <summary>
        /// Builds the layout in inches: captions span 0.125 to 2.52, values 2.52 to 3.22, extremes
        /// 3.22 to 5.576, with rows 0.2 apart from 1.256 down to 2.456.
        /// </summary>
        private void InitializeComponent ()
        {
            ResourceManager _resources = new ResourceManager (typeof (AasmCardiacEvents));
            // Every control is created first and then wrapped in BeginInit/EndInit, so property
            // assignments in between are applied as one batch.
            this.detail = new DataDynamics.ActiveReports.Detail ();
            this.textBox1 = new DataDynamics.ActiveReports.TextBox ();
            this.textBox2 = new DataDynamics.ActiveReports.TextBox ();
            this.textBox3 = new DataDynamics.ActiveReports.TextBox ();
            this.textBox4 = new DataDynamics.ActiveReports.TextBox ();
            this.label1 = new DataDynamics.ActiveReports.Label ();
            this.textBox5 = new DataDynamics.ActiveReports.TextBox ();
            this.textBox6 = new DataDynamics.ActiveReports.TextBox ();
            this._averageHeartRateInSleep = new DataDynamics.ActiveReports.Label ();
            this._highestHeartRateInSleep = new DataDynamics.ActiveReports.Label ();
            this._highestHeartRate = new DataDynamics.ActiveReports.Label ();
            this._asystoleCount = new DataDynamics.ActiveReports.Label ();
            this._bradycardiaCount = new DataDynamics.ActiveReports.Label ();
            this._sinusTachycardiaCount = new DataDynamics.ActiveReports.Label ();
            this.textBox7 = new DataDynamics.ActiveReports.TextBox ();
            this.textBox8 = new DataDynamics.ActiveReports.TextBox ();
            this.textBox9 = new DataDynamics.ActiveReports.TextBox ();
            this._narrowTachycardiaCount = new DataDynamics.ActiveReports.Label ();
            this._wideTachycardiaCount = new DataDynamics.ActiveReports.Label ();
            this._atrialFibrillationCount = new DataDynamics.ActiveReports.Label ();
            this.textBox10 = new DataDynamics.ActiveReports.TextBox ();
            this._otherArrhythmiaCount = new DataDynamics.ActiveReports.Label ();
            this._asystoleLongest = new DataDynamics.ActiveReports.Label ();
            this._bradycardiaLowest = new DataDynamics.ActiveReports.Label ();
            this._sinusTachycardiaHighest = new DataDynamics.ActiveReports.Label ();
            this._narrowTachycardiaHighest = new DataDynamics.ActiveReports.Label ();
            this._wideTachycardiaHighest = new DataDynamics.ActiveReports.Label ();
            this.line1 = new DataDynamics.ActiveReports.Line ();
            this.line2 = new DataDynamics.ActiveReports.Line ();
            this.line3 = new DataDynamics.ActiveReports.Line ();
            this.line4 = new DataDynamics.ActiveReports.Line ();
            this.line5 = new DataDynamics.ActiveReports.Line ();
            this.line6 = new DataDynamics.ActiveReports.Line ();
            this.line7 = new DataDynamics.ActiveReports.Line ();
            this.line8 = new DataDynamics.ActiveReports.Line ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox1)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox2)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox3)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox4)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.label1)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox5)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox6)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._averageHeartRateInSleep)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._highestHeartRateInSleep)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._highestHeartRate)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._asystoleCount)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._bradycardiaCount)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._sinusTachycardiaCount)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox7)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox8)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox9)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._narrowTachycardiaCount)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._wideTachycardiaCount)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._atrialFibrillationCount)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox10)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._otherArrhythmiaCount)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._asystoleLongest)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._bradycardiaLowest)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._sinusTachycardiaHighest)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._narrowTachycardiaHighest)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this._wideTachycardiaHighest)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize) (this)).BeginInit ();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            // Only controls added to this array are rendered; a control that is created but left
            // out of this list never appears on the page.
            this.detail.Controls.AddRange (new DataDynamics.ActiveReports.ARControl[] {
																						   this.textBox1,
																						   this.textBox2,
																						   this.textBox3,
																						   this.textBox4,
																						   this.label1,
																						   this.textBox5,
																						   this.textBox6,
																						   this._averageHeartRateInSleep,
																						   this._highestHeartRateInSleep,
																						   this._highestHeartRate,
																						   this._asystoleCount,
																						   this._bradycardiaCount,
																						   this._sinusTachycardiaCount,
																						   this.textBox7,
																						   this.textBox8,
																						   this.textBox9,
																						   this._narrowTachycardiaCount,
																						   this._wideTachycardiaCount,
																						   this._atrialFibrillationCount,
																						   this.textBox10,
																						   this._otherArrhythmiaCount,
																						   this._asystoleLongest,
																						   this._bradycardiaLowest,
																						   this._sinusTachycardiaHighest,
																						   this._narrowTachycardiaHighest,
																						   this._wideTachycardiaHighest,
																						   this.line1,
																						   this.line2,
																						   this.line3,
																						   this.line4,
																						   this.line5,
																						   this.line6,
																						   this.line7,
																						   this.line8});
            // Height of 2.813 inches leaves room below the bottom rule at 2.657 for the last row
            // and a small margin.
            this.detail.Height = 2.813445F;
            this.detail.Name = "detail";
            // Hooking Format means OnFormat runs when ActiveReports lays out the detail section,
            // so the values are filled after the host has set StatsInPeriod and Context.
            this.detail.Format += new System.EventHandler (this.OnFormat);
            // 
            // textBox1
            // 
            this.textBox1.Height = 0.2F;
            // Caption Left 0.125 plus Width 2.395 ends at 2.52, exactly where the value column
            // starts, so captions and values touch without overlap.
            this.textBox1.Left = 0.125F;
            this.textBox1.Name = "textBox1";
            this.textBox1.Text = "Average Heart Rate during Sleep:";
            // The three heart-rate rows at 0.229, 0.4915 and 0.754 sit above the framed table and
            // have no header or grid lines.
            this.textBox1.Top = 0.229F;
            this.textBox1.Width = 2.395F;
            // 
            // textBox2
            // 
            this.textBox2.Height = 0.2F;
            this.textBox2.Left = 0.125F;
            this.textBox2.Name = "textBox2";
            this.textBox2.Text = "Highest Heart Rate during Sleep:";
            this.textBox2.Top = 0.4915F;
            this.textBox2.Width = 2.395F;
            // 
            // textBox3
            // 
            this.textBox3.Height = 0.2F;
            this.textBox3.Left = 0.125F;
            this.textBox3.Name = "textBox3";
            this.textBox3.Text = "Highest Heart Rate during Recording:";
            this.textBox3.Top = 0.754F;
            this.textBox3.Width = 2.395F;
            // 
            // textBox4
            // 
            this.textBox4.Height = 0.2F;
            this.textBox4.Left = 0.125F;
            this.textBox4.Name = "textBox4";
            this.textBox4.Text = "Bradycardia:";
            // Event rows start at 1.256 and step by 0.2: asystole 1.256, bradycardia 1.456, sinus
            // tachycardia 1.656, narrow 1.856, wide 2.056, atrial fibrillation 2.256, other 2.456.
            this.textBox4.Top = 1.456F;
            this.textBox4.Width = 2.395F;
            // 
            // label1
            // 
            this.label1.Height = 0.1875F;
            this.label1.HyperLink = null;
            this.label1.Left = 2.52F;
            this.label1.MultiLine = false;
            this.label1.Name = "label1";
            // The shaded "Count" header sits over the value column at Top 1.068 with Height
            // 0.1875, so its bottom at 1.2555 meets the table's top rule at 1.256.
            this.label1.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: " +
                "center; ddo-char-set: 0";
            this.label1.Text = "Count";
            // The header's Top and Left match line2, line3 and line4, which draw its box; moving
            // the header needs those three lines moved too.
            this.label1.Top = 1.068F;
            this.label1.Width = 0.7F;
            // 
            // textBox5
            // 
            this.textBox5.Height = 0.2F;
            this.textBox5.Left = 0.125F;
            this.textBox5.Name = "textBox5";
            this.textBox5.Text = "Asystole:";
            this.textBox5.Top = 1.256F;
            this.textBox5.Width = 2.395F;
            // 
            // textBox6
            // 
            this.textBox6.Height = 0.2F;
            this.textBox6.Left = 0.125F;
            this.textBox6.Name = "textBox6";
            this.textBox6.Text = "Sinus Tachycardia:";
            this.textBox6.Top = 1.656F;
            this.textBox6.Width = 2.395F;
            // 
            // _averageHeartRateInSleep
            // 
            this._averageHeartRateInSleep.Height = 0.2005F;
            this._averageHeartRateInSleep.HyperLink = null;
            this._averageHeartRateInSleep.Left = 2.52F;
            this._averageHeartRateInSleep.MultiLine = false;
            this._averageHeartRateInSleep.Name = "_averageHeartRateInSleep";
            this._averageHeartRateInSleep.Style = "text-align: center; white-space: nowrap";
            // The "-" is only a design-time placeholder; OnFormat replaces the text of every value
            // label on each format.
            this._averageHeartRateInSleep.Text = "-";
            this._averageHeartRateInSleep.Top = 0.229F;
            // Value cells are 0.7 wide starting at 2.52, so they end at 3.22, where line3, line7
            // and the extremes column begin.
            this._averageHeartRateInSleep.Width = 0.7F;
            // 
            // _highestHeartRateInSleep
            // 
            this._highestHeartRateInSleep.Height = 0.2005F;
            this._highestHeartRateInSleep.HyperLink = null;
            this._highestHeartRateInSleep.Left = 2.52F;
            this._highestHeartRateInSleep.MultiLine = false;
            this._highestHeartRateInSleep.Name = "_highestHeartRateInSleep";
            this._highestHeartRateInSleep.Style = "text-align: center; white-space: nowrap";
            this._highestHeartRateInSleep.Text = "-";
            this._highestHeartRateInSleep.Top = 0.492F;
            this._highestHeartRateInSleep.Width = 0.7F;
            // 
            // _highestHeartRate
            // 
            this._highestHeartRate.Height = 0.2005F;
            this._highestHeartRate.HyperLink = null;
            this._highestHeartRate.Left = 2.52F;
            this._highestHeartRate.MultiLine = false;
            this._highestHeartRate.Name = "_highestHeartRate";
            this._highestHeartRate.Style = "text-align: center; white-space: nowrap";
            this._highestHeartRate.Text = "-";
            this._highestHeartRate.Top = 0.754F;
            this._highestHeartRate.Width = 0.7F;
            // 
            // _asystoleCount
            // 
            this._asystoleCount.Height = 0.2005F;
            this._asystoleCount.HyperLink = null;
            this._asystoleCount.Left = 2.52F;
            this._asystoleCount.MultiLine = false;
            this._asystoleCount.Name = "_asystoleCount";
            this._asystoleCount.Style = "text-align: center; white-space: nowrap";
            this._asystoleCount.Text = "-";
            this._asystoleCount.Top = 1.256F;
            this._asystoleCount.Width = 0.7F;
            // 
            // _bradycardiaCount
            // 
            this._bradycardiaCount.Height = 0.2005F;
            this._bradycardiaCount.HyperLink = null;
            this._bradycardiaCount.Left = 2.52F;
            this._bradycardiaCount.MultiLine = false;
            this._bradycardiaCount.Name = "_bradycardiaCount";
            this._bradycardiaCount.Style = "text-align: center; white-space: nowrap";
            this._bradycardiaCount.Text = "-";
            this._bradycardiaCount.Top = 1.456F;
            this._bradycardiaCount.Width = 0.7F;
            // 
            // _sinusTachycardiaCount
            // 
            this._sinusTachycardiaCount.Height = 0.2005F;
            this._sinusTachycardiaCount.HyperLink = null;
            this._sinusTachycardiaCount.Left = 2.52F;
            this._sinusTachycardiaCount.MultiLine = false;
            this._sinusTachycardiaCount.Name = "_sinusTachycardiaCount";
            this._sinusTachycardiaCount.Style = "text-align: center; white-space: nowrap";
            this._sinusTachycardiaCount.Text = "-";
            this._sinusTachycardiaCount.Top = 1.656F;
            this._sinusTachycardiaCount.Width = 0.7F;
            // 
            // textBox7
            // 
            this.textBox7.Height = 0.2F;
            this.textBox7.Left = 0.125F;
            this.textBox7.Name = "textBox7";
            this.textBox7.Text = "Narrow Complex Tachycardia:";
            this.textBox7.Top = 1.856F;
            this.textBox7.Width = 2.395F;
            // 
            // textBox8
            // 
            this.textBox8.Height = 0.2F;
            this.textBox8.Left = 0.125F;
            this.textBox8.Name = "textBox8";
            this.textBox8.Text = "Wide Complex Tachycardia:";
            this.textBox8.Top = 2.056F;
            this.textBox8.Width = 2.395F;
            // 
            // textBox9
            // 
            this.textBox9.Height = 0.2F;
            this.textBox9.Left = 0.125F;
            this.textBox9.Name = "textBox9";
            this.textBox9.Text = "Atrial Fibrillation:";
            this.textBox9.Top = 2.256F;
            this.textBox9.Width = 2.395F;
            // 
            // _narrowTachycardiaCount
            // 
            this._narrowTachycardiaCount.Height = 0.2005F;
            this._narrowTachycardiaCount.HyperLink = null;
            this._narrowTachycardiaCount.Left = 2.52F;
            this._narrowTachycardiaCount.MultiLine = false;
            this._narrowTachycardiaCount.Name = "_narrowTachycardiaCount";
            this._narrowTachycardiaCount.Style = "text-align: center; white-space: nowrap";
            this._narrowTachycardiaCount.Text = "-";
            this._narrowTachycardiaCount.Top = 1.856F;
            this._narrowTachycardiaCount.Width = 0.7F;
            // 
            // _wideTachycardiaCount
            // 
            this._wideTachycardiaCount.Height = 0.2005F;
            this._wideTachycardiaCount.HyperLink = null;
            this._wideTachycardiaCount.Left = 2.52F;
            this._wideTachycardiaCount.MultiLine = false;
            this._wideTachycardiaCount.Name = "_wideTachycardiaCount";
            this._wideTachycardiaCount.Style = "text-align: center; white-space: nowrap";
            this._wideTachycardiaCount.Text = "-";
            this._wideTachycardiaCount.Top = 2.055F;
            // This label's Top is 2.055 while its caption sits at 2.056; the difference is a
            // thousandth of an inch.
            this._wideTachycardiaCount.Width = 0.7F;
            // 
            // _atrialFibrillationCount
            // 
            this._atrialFibrillationCount.Height = 0.2005F;
            this._atrialFibrillationCount.HyperLink = null;
            this._atrialFibrillationCount.Left = 2.52F;
            this._atrialFibrillationCount.MultiLine = false;
            this._atrialFibrillationCount.Name = "_atrialFibrillationCount";
            this._atrialFibrillationCount.Style = "text-align: center; white-space: nowrap";
            this._atrialFibrillationCount.Text = "-";
            this._atrialFibrillationCount.Top = 2.256F;
            this._atrialFibrillationCount.Width = 0.7F;
            // 
            // textBox10
            // 
            this.textBox10.Height = 0.2F;
            this.textBox10.Left = 0.125F;
            this.textBox10.Name = "textBox10";
            this.textBox10.Text = "Other Arrhythmia:";
            this.textBox10.Top = 2.456F;
            this.textBox10.Width = 2.395F;
            // 
            // _otherArrhythmiaCount
            // 
            this._otherArrhythmiaCount.Height = 0.2005F;
            this._otherArrhythmiaCount.HyperLink = null;
            this._otherArrhythmiaCount.Left = 2.52F;
            this._otherArrhythmiaCount.MultiLine = false;
            this._otherArrhythmiaCount.Name = "_otherArrhythmiaCount";
            this._otherArrhythmiaCount.Style = "text-align: center; white-space: nowrap";
            this._otherArrhythmiaCount.Text = "-";
            this._otherArrhythmiaCount.Top = 2.456F;
            this._otherArrhythmiaCount.Width = 0.7F;
            // 
            // _asystoleLongest
            // 
            this._asystoleLongest.Height = 0.2005F;
            this._asystoleLongest.HyperLink = null;
            // The extremes column starts at 3.22 and is 2.356 wide, ending at 5.576, the X of
            // line8 and the right end of line1 and line6.
            this._asystoleLongest.Left = 3.22F;
            this._asystoleLongest.MultiLine = false;
            this._asystoleLongest.Name = "_asystoleLongest";
            this._asystoleLongest.Style = "text-align: left; white-space: nowrap";
            // "longest:" is replaced in OnFormat by Report_LongestFormat applied to either a
            // duration or "-", so this text is never printed as set here.
            this._asystoleLongest.Text = "longest:";
            this._asystoleLongest.Top = 1.256F;
            this._asystoleLongest.Width = 2.356F;
            // 
            // _bradycardiaLowest
            // 
            this._bradycardiaLowest.Height = 0.2005F;
            this._bradycardiaLowest.HyperLink = null;
            this._bradycardiaLowest.Left = 3.22F;
            this._bradycardiaLowest.MultiLine = false;
            this._bradycardiaLowest.Name = "_bradycardiaLowest";
            this._bradycardiaLowest.Style = "text-align: left; white-space: nowrap";
            // The bradycardia cell reports a lowest value while the tachycardia rows report
            // highest values, matching the formats chosen in OnFormat.
            this._bradycardiaLowest.Text = "lowest:";
            this._bradycardiaLowest.Top = 1.456F;
            this._bradycardiaLowest.Width = 2.356F;
            // 
            // _sinusTachycardiaHighest
            // 
            this._sinusTachycardiaHighest.Height = 0.2005F;
            this._sinusTachycardiaHighest.HyperLink = null;
            this._sinusTachycardiaHighest.Left = 3.22F;
            this._sinusTachycardiaHighest.MultiLine = false;
            this._sinusTachycardiaHighest.Name = "_sinusTachycardiaHighest";
            this._sinusTachycardiaHighest.Style = "text-align: left; white-space: nowrap";
            this._sinusTachycardiaHighest.Text = "highest:";
            this._sinusTachycardiaHighest.Top = 1.655F;
            this._sinusTachycardiaHighest.Width = 2.356F;
            // 
            // _narrowTachycardiaHighest
            // 
            this._narrowTachycardiaHighest.Height = 0.2005F;
            this._narrowTachycardiaHighest.HyperLink = null;
            this._narrowTachycardiaHighest.Left = 3.22F;
            this._narrowTachycardiaHighest.MultiLine = false;
            this._narrowTachycardiaHighest.Name = "_narrowTachycardiaHighest";
            this._narrowTachycardiaHighest.Style = "text-align: left; white-space: nowrap";
            this._narrowTachycardiaHighest.Text = "highest:";
            this._narrowTachycardiaHighest.Top = 1.855F;
            this._narrowTachycardiaHighest.Width = 2.356F;
            // 
            // _wideTachycardiaHighest
            // 
            this._wideTachycardiaHighest.Height = 0.2005F;
            this._wideTachycardiaHighest.HyperLink = null;
            this._wideTachycardiaHighest.Left = 3.22F;
            this._wideTachycardiaHighest.MultiLine = false;
            this._wideTachycardiaHighest.Name = "_wideTachycardiaHighest";
            this._wideTachycardiaHighest.Style = "text-align: left; white-space: nowrap";
            this._wideTachycardiaHighest.Text = "highest:";
            this._wideTachycardiaHighest.Top = 2.055F;
            this._wideTachycardiaHighest.Width = 2.356F;
            // 
            // line1
            // 
            this.line1.Height = 0F;
            this.line1.Left = 0.125F;
            this.line1.LineWeight = 1F;
            this.line1.Name = "line1";
            this.line1.Top = 1.256F;
            this.line1.Width = 5.451F;
            this.line1.X1 = 0.125F;
            this.line1.X2 = 5.576F;
            this.line1.Y1 = 1.256F;
            this.line1.Y2 = 1.256F;
            // 
            // line2
            // 
            this.line2.Height = 0F;
            this.line2.Left = 2.52F;
            this.line2.LineWeight = 1F;
            this.line2.Name = "line2";
            this.line2.Top = 1.068F;
            this.line2.Width = 0.7F;
            this.line2.X1 = 2.52F;
            this.line2.X2 = 3.22F;
            this.line2.Y1 = 1.068F;
            this.line2.Y2 = 1.068F;
            // 
            // line3
            // 
            this.line3.Height = 0.187F;
            this.line3.Left = 3.22F;
            this.line3.LineWeight = 1F;
            this.line3.Name = "line3";
            this.line3.Top = 1.068F;
            this.line3.Width = 0F;
            this.line3.X1 = 3.22F;
            this.line3.X2 = 3.22F;
            this.line3.Y1 = 1.068F;
            this.line3.Y2 = 1.255F;
            // 
            // line4
            // 
            this.line4.Height = 0.1880001F;
            this.line4.Left = 2.52F;
            this.line4.LineWeight = 1F;
            this.line4.Name = "line4";
            this.line4.Top = 1.068F;
            this.line4.Width = 2.384186E-07F;
            this.line4.X1 = 2.52F;
            this.line4.X2 = 2.52F;
            this.line4.Y1 = 1.068F;
            this.line4.Y2 = 1.256F;
            // 
            // line5
            // 
            this.line5.Height = 0F;
            this.line5.Left = 0.125F;
            this.line5.LineWeight = 1F;
            this.line5.Name = "line5";
            this.line5.Top = 2.657F;
            this.line5.Width = 3.095F;
            this.line5.X1 = 0.125F;
            this.line5.X2 = 3.22F;
            this.line5.Y1 = 2.657F;
            this.line5.Y2 = 2.657F;
            // 
            // line6
            // 
            this.line6.Height = 0F;
            this.line6.Left = 3.22F;
            this.line6.LineWeight = 1F;
            this.line6.Name = "line6";
            this.line6.Top = 2.255F;
            this.line6.Width = 2.356F;
            this.line6.X1 = 3.22F;
            this.line6.X2 = 5.576F;
            this.line6.Y1 = 2.255F;
            this.line6.Y2 = 2.255F;
            // 
            // line7
            // 
            this.line7.Height = 0.402F;
            this.line7.Left = 3.22F;
            this.line7.LineWeight = 1F;
            this.line7.Name = "line7";
            this.line7.Top = 2.255F;
            this.line7.Width = 0F;
            this.line7.X1 = 3.22F;
            this.line7.X2 = 3.22F;
            this.line7.Y1 = 2.255F;
            this.line7.Y2 = 2.657F;
            // 
            // line8
            // 
            this.line8.Height = 0.9990001F;
            this.line8.Left = 5.576F;
            this.line8.LineWeight = 1F;
            this.line8.Name = "line8";
            this.line8.Top = 1.256F;
            this.line8.Width = 0F;
            this.line8.X1 = 5.576F;
            this.line8.X2 = 5.576F;
            this.line8.Y1 = 1.256F;
            this.line8.Y2 = 2.255F;
            // 
            // AasmCardiacEvents
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            // PrintWidth 5.6585 is just wider than the rightmost drawn line at 5.576, so the frame
            // fits within the printed width.
            this.PrintWidth = 5.6585F;
            this.Sections.Add (this.detail);
            // These are the ActiveReports default named styles; controls here set their own Style
            // strings, and any control without one uses the Normal style's Arial 10pt.
            this.StyleSheet.Add (new DDCssLib.StyleSheetRule ("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; f" +
																												 "ont-size: 10pt; color: Black", "Normal"));
            this.StyleSheet.Add (new DDCssLib.StyleSheetRule ("font-size: 16pt; font-weight: bold", "Heading1", "Normal"));
            this.StyleSheet.Add (new DDCssLib.StyleSheetRule ("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: ita" +
																												 "lic", "Heading2", "Normal"));
            this.StyleSheet.Add (new DDCssLib.StyleSheetRule ("font-size: 13pt; font-weight: bold", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize) (this.textBox1)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox2)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox3)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox4)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.label1)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox5)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox6)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._averageHeartRateInSleep)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._highestHeartRateInSleep)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._highestHeartRate)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._asystoleCount)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._bradycardiaCount)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._sinusTachycardiaCount)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox7)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox8)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox9)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._narrowTachycardiaCount)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._wideTachycardiaCount)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._atrialFibrillationCount)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this.textBox10)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._otherArrhythmiaCount)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._asystoleLongest)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._bradycardiaLowest)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._sinusTachycardiaHighest)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._narrowTachycardiaHighest)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this._wideTachycardiaHighest)).EndInit ();
            ((System.ComponentModel.ISupportInitialize) (this)).EndInit ();
        }
        #endregion

        #region Class constructor/destructor
        /// <summary>
        /// Only builds the layout; no statistics are read here, so a new instance shows
        /// placeholders until OnFormat runs.
        /// </summary>
        public AasmCardiacEvents ()
        {
            InitializeComponent ();
        }
        #endregion

        #region IReportPart Members

        /// <summary>
        /// Host-supplied context; OnFormat reads Context.Workspace to look up the heart-rate
        /// signal, so it must be non-null before the section formats.
        /// </summary>
        public IReportContext Context { get; set; }

        /// <summary>
        /// Always false, so this part does not ask the host to keep it on the same page as the part
        /// that follows.
        /// </summary>
        public bool KeepWithNext
        {
            get { return false; }
        }

        /// <summary>
        /// The period statistics are supplied by the host report. The InBed portion is used in this
        /// section, InAnalysis only for the recording's highest heart rate.
        /// </summary>
        public StatsInPeriod StatsInPeriod { get; set; }

        #endregion

        #region Event handlers

        /// <summary>
        /// Fills all value labels from StatsInPeriod and the workspace's heart-rate signal. It is
        /// called by the detail section's Format event, not by callers, and runs again whenever the
        /// section is formatted.
        /// </summary>
        void OnFormat (object sender, EventArgs e)
        {
            // Every figure in this section but the recording's highest heart rate is restricted to
            // the in-bed interval of the study.
            // StatsInPeriod must be assigned before the report formats, or this line throws.
            IStatistics sleep = StatsInPeriod.InBed;


            // tagFilter starts with asystole and each later block ORs in its own type, so by the
            // last line it names all six listed arrhythmia types.
            Expression tagFilter = FullTypes.Arrhythmia.Asystole;            
            // The count is the number of asystole marker periods in the in-bed interval; zero
            // gives a count of zero and switches the longest cell to "-".
            int asystolePeriodsCount = sleep.Markers[FullTypes.Arrhythmia.Asystole].Periods.Count;
            _asystoleCount.Text = ReportFormat.Count (asystolePeriodsCount);
            // The longest duration is read only when at least one period exists. A 12.5-second
            // longest period passes 12.5 into Report_LongestFormat, followed by the seconds unit,
            // while no periods passes "-" into the same format with no unit.
            _asystoleLongest.Text = asystolePeriodsCount > 0 ? 
                string.Format (BraneRix.CommonStrings.Strings.Report_LongestFormat, sleep.Markers[FullTypes.Arrhythmia.Asystole].Periods.LongestDuration.TotalSeconds) + " " + Strings.seconds :
                string.Format (Strings.Report_LongestFormat, "-");
            
            // This lookup may return null when the workspace has no heart-rate signal, and the
            // checks below rely on that null.
            ISignal heartRateSignal = Context.Workspace.ListKnownSignals().HeartRate;
            // The heart-rate signal may be missing from the workspace. Then heartRateStats stays
            // null and the heart-rate rows and every lowest/highest cell fall back to "-", while the
            // counts are still printed.
            ISignalStatistics heartRateStats = heartRateSignal != null ? sleep.Signal (heartRateSignal) : null;
            // Average and in-bed maximum come from the same in-bed heart-rate statistics, each
            // followed by the bpm unit; without a heart-rate signal both cells show
            // ReportFormat.Undefined instead.
            _averageHeartRateInSleep.Text = heartRateStats != null ? ReportFormat.Value (heartRateStats.Average) + " " + Strings.bpm : ReportFormat.Undefined;
            _highestHeartRateInSleep.Text = heartRateStats != null ? ReportFormat.Value (heartRateStats.Max.Value) + " " + Strings.bpm : ReportFormat.Undefined;
            // The recording's highest rate is read over the whole analysis time, not only in bed.
            _highestHeartRate.Text = heartRateStats != null ? ReportFormat.Value (StatsInPeriod.InAnalysis.Signal (heartRateSignal).Max.Value) + " " + Strings.bpm : ReportFormat.Undefined;
            
            // Adding bradycardia to the filter here, and each type below likewise, keeps these
            // periods out of the "Other Arrhythmia" count at the end.
            tagFilter |= FullTypes.Arrhythmia.Bradycardia;
            int bradycardicPeriodsCount = sleep.Markers[FullTypes.Arrhythmia.Bradycardia].Periods.Count;
            _bradycardiaCount.Text = ReportFormat.Count (bradycardicPeriodsCount);
            // The lowest rate is taken from the heart-rate statistics indexed by the bradycardia
            // type, and only when both a period and the signal exist; otherwise "-" goes into the
            // lowest format.
            _bradycardiaLowest.Text = bradycardicPeriodsCount > 0 && heartRateStats != null ?
                string.Format (Strings.Report_LowestFormat, heartRateStats[FullTypes.Arrhythmia.Bradycardia].Min.Value) + " " + Strings.bpm :
                string.Format (Strings.Report_LowestFormat, "-");
            
            // Sinus tachycardia follows the same pattern as bradycardia but reports the maximum
            // through Report_HighestFormat.
            tagFilter |= FullTypes.Arrhythmia.SinusTachycardia;
            int sinusTachycardiaPeriodsCount = sleep.Markers[FullTypes.Arrhythmia.SinusTachycardia].Periods.Count;
            _sinusTachycardiaCount.Text = ReportFormat.Count (sinusTachycardiaPeriodsCount);
            // For example, with 3 sinus tachycardia periods and heart-rate statistics present, the
            // cell reads the highest format with that type's maximum plus " bpm"; with 0 periods
            // it reads the highest format with "-".
            _sinusTachycardiaHighest.Text = sinusTachycardiaPeriodsCount > 0 && heartRateStats != null ?
                string.Format (Strings.Report_HighestFormat, heartRateStats[FullTypes.Arrhythmia.SinusTachycardia].Max.Value) + " " + Strings.bpm :
                string.Format (Strings.Report_HighestFormat, "-");
            
            // Narrow complex tachycardia repeats the same count and highest-value steps with its
            // own marker type.
            tagFilter |= FullTypes.Arrhythmia.NarrowComplexTachycardia;
            int narrowComplexTachycardiaPeriodsCount = sleep.Markers[FullTypes.Arrhythmia.NarrowComplexTachycardia].Periods.Count;
            _narrowTachycardiaCount.Text = ReportFormat.Count (narrowComplexTachycardiaPeriodsCount);
            // The highest value is read only when both a period and the heart-rate statistics
            // exist, so a missing signal still leaves the count printed.
            _narrowTachycardiaHighest.Text = narrowComplexTachycardiaPeriodsCount > 0 && heartRateStats != null ?
                string.Format (Strings.Report_HighestFormat, heartRateStats[FullTypes.Arrhythmia.NarrowComplexTachycardia].Max.Value) + " " + Strings.bpm :
                string.Format (Strings.Report_HighestFormat, "-");
            
            // Wide complex tachycardia repeats the same steps; its cell is the last one framed by
            // the extremes column.
            tagFilter |= FullTypes.Arrhythmia.WideComplexTachycardia;
            int wideComplexTachycardiaPeriodsCount = sleep.Markers[FullTypes.Arrhythmia.WideComplexTachycardia].Periods.Count;
            _wideTachycardiaCount.Text = ReportFormat.Count (wideComplexTachycardiaPeriodsCount);
            // Same guard as the rows above: with no periods or no heart-rate statistics, "-" goes
            // into the highest format.
            _wideTachycardiaHighest.Text = wideComplexTachycardiaPeriodsCount > 0 && heartRateStats != null ?
                string.Format (Strings.Report_HighestFormat, heartRateStats[FullTypes.Arrhythmia.WideComplexTachycardia].Max.Value) + " " + Strings.bpm :
                string.Format (Strings.Report_HighestFormat, "-");
            
            // Atrial fibrillation gets only a count, but it is still added to the filter so its
            // periods do not reappear under "Other Arrhythmia".
            tagFilter |= FullTypes.Arrhythmia.AtrialFibrillation;
            // The count is passed straight to ReportFormat.Count, so zero periods prints whatever
            // that method gives for zero.
            _atrialFibrillationCount.Text = ReportFormat.Count (sleep.Markers[FullTypes.Arrhythmia.AtrialFibrillation].Periods.Count);

            // The marker expression combines the arrhythmia type with the negated filter. Every
            // arrhythmia period not of the six listed types is counted here, so a type added to
            // the table above must also be ORed into tagFilter.
            _otherArrhythmiaCount.Text = ReportFormat.Count (sleep.Markers[Types.Arrhythmia & !tagFilter].Periods.Count);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            // No resources of its own are released; disposal of the section and its controls is
            // left to the base ActiveReport.
            base.Dispose (disposing);
        }
        #endregion

    }
}
