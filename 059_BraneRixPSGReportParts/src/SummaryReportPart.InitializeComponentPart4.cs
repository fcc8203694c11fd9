/*
 * Lays out borderless report labels and value boxes in a grid: rows share Top values 0.1875 apart,
 * columns share Left values, and resources are applied by control name.
 */
using System.ComponentModel;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.DetectorLibrary;
using BraneRix.ParameterLibrary;
using BraneRix.ReportEngine;
using BraneRix.SignalProcessing;
using BraneRix.Statistics;

namespace BraneRix.PSGReportParts
{
  /// <summary>
  /// Provides summary data in columns.
  /// </summary>
  public partial class SummaryReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
  {
    /// <summary>
    /// Value boxes set Text to null after ApplyResources, so any resource text is cleared, while
    /// labels keep theirs.
    /// </summary>
    private void InitializeComponentPart4()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryReportPart));
      this._countDesatsSupine.Border.LeftColor = System.Drawing.Color.Black;
      this._countDesatsSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsSupine.Border.RightColor = System.Drawing.Color.Black;
      this._countDesatsSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsSupine.Border.TopColor = System.Drawing.Color.Black;
      this._countDesatsSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsSupine.Height = 0.1875F;
      this._countDesatsSupine.HyperLink = null;
      this._countDesatsSupine.Left = 2.375F;
      this._countDesatsSupine.MultiLine = false;
      this._countDesatsSupine.Name = "_countDesatsSupine";
      resources.ApplyResources(this._countDesatsSupine, "_countDesatsSupine");
      this._countDesatsSupine.Text = null;
      this._countDesatsSupine.Top = 3.3125F;
      this._countDesatsSupine.Width = 0.5625F;
      // 
      // label94
      //
      this.label94.Border.BottomColor = System.Drawing.Color.Black;
      this.label94.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label94.Border.LeftColor = System.Drawing.Color.Black;
      this.label94.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label94.Border.RightColor = System.Drawing.Color.Black;
      this.label94.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label94.Border.TopColor = System.Drawing.Color.Black;
      this.label94.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label94.Height = 0.1875F;
      this.label94.HyperLink = null;
      this.label94.Left = 2.25F;
      this.label94.MultiLine = false;
      this.label94.Name = "label94";
      resources.ApplyResources(this.label94, "label94");
      this.label94.Top = 3.125F;
      this.label94.Width = 0.6875F;
      // 
      // _countDesatsProne
      //
      this._countDesatsProne.Border.BottomColor = System.Drawing.Color.Black;
      this._countDesatsProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsProne.Border.LeftColor = System.Drawing.Color.Black;
      this._countDesatsProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsProne.Border.RightColor = System.Drawing.Color.Black;
      this._countDesatsProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsProne.Border.TopColor = System.Drawing.Color.Black;
      this._countDesatsProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsProne.Height = 0.1875F;
      this._countDesatsProne.HyperLink = null;
      this._countDesatsProne.Left = 2.375F;
      this._countDesatsProne.MultiLine = false;
      this._countDesatsProne.Name = "_countDesatsProne";
      resources.ApplyResources(this._countDesatsProne, "_countDesatsProne");
      this._countDesatsProne.Text = null;
      this._countDesatsProne.Top = 3.5F;
      this._countDesatsProne.Width = 0.5625F;
      // 
      // _countDesatsLeft
      //
      this._countDesatsLeft.Border.BottomColor = System.Drawing.Color.Black;
      this._countDesatsLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsLeft.Border.LeftColor = System.Drawing.Color.Black;
      this._countDesatsLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsLeft.Border.RightColor = System.Drawing.Color.Black;
      this._countDesatsLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsLeft.Border.TopColor = System.Drawing.Color.Black;
      this._countDesatsLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsLeft.Height = 0.1875F;
      this._countDesatsLeft.HyperLink = null;
      this._countDesatsLeft.Left = 2.375F;
      this._countDesatsLeft.MultiLine = false;
      this._countDesatsLeft.Name = "_countDesatsLeft";
      resources.ApplyResources(this._countDesatsLeft, "_countDesatsLeft");
      this._countDesatsLeft.Text = null;
      this._countDesatsLeft.Top = 3.6875F;
      this._countDesatsLeft.Width = 0.5625F;
      // 
      // _countDesatsRight
      //
      this._countDesatsRight.Border.BottomColor = System.Drawing.Color.Black;
      this._countDesatsRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsRight.Border.LeftColor = System.Drawing.Color.Black;
      this._countDesatsRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsRight.Border.RightColor = System.Drawing.Color.Black;
      this._countDesatsRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsRight.Border.TopColor = System.Drawing.Color.Black;
      this._countDesatsRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countDesatsRight.Height = 0.1875F;
      this._countDesatsRight.HyperLink = null;
      this._countDesatsRight.Left = 2.375F;
      this._countDesatsRight.MultiLine = false;
      this._countDesatsRight.Name = "_countDesatsRight";
      resources.ApplyResources(this._countDesatsRight, "_countDesatsRight");
      this._countDesatsRight.Text = null;
      this._countDesatsRight.Top = 3.875F;
      this._countDesatsRight.Width = 0.5625F;
      // 
      // _countSnoresSupine
      //
      this._countSnoresSupine.Border.BottomColor = System.Drawing.Color.Black;
      this._countSnoresSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresSupine.Border.LeftColor = System.Drawing.Color.Black;
      this._countSnoresSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresSupine.Border.RightColor = System.Drawing.Color.Black;
      this._countSnoresSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresSupine.Border.TopColor = System.Drawing.Color.Black;
      this._countSnoresSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresSupine.Height = 0.1875F;
      this._countSnoresSupine.HyperLink = null;
      this._countSnoresSupine.Left = 2.9375F;
      this._countSnoresSupine.MultiLine = false;
      this._countSnoresSupine.Name = "_countSnoresSupine";
      resources.ApplyResources(this._countSnoresSupine, "_countSnoresSupine");
      this._countSnoresSupine.Text = null;
      this._countSnoresSupine.Top = 3.3125F;
      this._countSnoresSupine.Width = 0.5625F;
      // 
      // label101
      //
      this.label101.Border.BottomColor = System.Drawing.Color.Black;
      this.label101.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label101.Border.LeftColor = System.Drawing.Color.Black;
      this.label101.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label101.Border.RightColor = System.Drawing.Color.Black;
      this.label101.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label101.Border.TopColor = System.Drawing.Color.Black;
      this.label101.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label101.Height = 0.1875F;
      this.label101.HyperLink = null;
      this.label101.Left = 2.9375F;
      this.label101.MultiLine = false;
      this.label101.Name = "label101";
      resources.ApplyResources(this.label101, "label101");
      this.label101.Top = 3.125F;
      this.label101.Width = 0.5625F;
      // 
      // _countSnoresProne
      //
      this._countSnoresProne.Border.BottomColor = System.Drawing.Color.Black;
      this._countSnoresProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresProne.Border.LeftColor = System.Drawing.Color.Black;
      this._countSnoresProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresProne.Border.RightColor = System.Drawing.Color.Black;
      this._countSnoresProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresProne.Border.TopColor = System.Drawing.Color.Black;
      this._countSnoresProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresProne.Height = 0.1875F;
      this._countSnoresProne.HyperLink = null;
      this._countSnoresProne.Left = 2.9375F;
      this._countSnoresProne.MultiLine = false;
      this._countSnoresProne.Name = "_countSnoresProne";
      resources.ApplyResources(this._countSnoresProne, "_countSnoresProne");
      this._countSnoresProne.Text = null;
      this._countSnoresProne.Top = 3.5F;
      this._countSnoresProne.Width = 0.5625F;
      // 
      // _countSnoresLeft
      //
      this._countSnoresLeft.Border.BottomColor = System.Drawing.Color.Black;
      this._countSnoresLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresLeft.Border.LeftColor = System.Drawing.Color.Black;
      this._countSnoresLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresLeft.Border.RightColor = System.Drawing.Color.Black;
      this._countSnoresLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresLeft.Border.TopColor = System.Drawing.Color.Black;
      this._countSnoresLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresLeft.Height = 0.1875F;
      this._countSnoresLeft.HyperLink = null;
      this._countSnoresLeft.Left = 2.9375F;
      this._countSnoresLeft.MultiLine = false;
      this._countSnoresLeft.Name = "_countSnoresLeft";
      resources.ApplyResources(this._countSnoresLeft, "_countSnoresLeft");
      this._countSnoresLeft.Text = null;
      this._countSnoresLeft.Top = 3.6875F;
      this._countSnoresLeft.Width = 0.5625F;
      // 
      // _countSnoresRight
      //
      this._countSnoresRight.Border.BottomColor = System.Drawing.Color.Black;
      this._countSnoresRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresRight.Border.LeftColor = System.Drawing.Color.Black;
      this._countSnoresRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresRight.Border.RightColor = System.Drawing.Color.Black;
      this._countSnoresRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresRight.Border.TopColor = System.Drawing.Color.Black;
      this._countSnoresRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countSnoresRight.Height = 0.1875F;
      this._countSnoresRight.HyperLink = null;
      this._countSnoresRight.Left = 2.9375F;
      this._countSnoresRight.MultiLine = false;
      this._countSnoresRight.Name = "_countSnoresRight";
      resources.ApplyResources(this._countSnoresRight, "_countSnoresRight");
      this._countSnoresRight.Text = null;
      this._countSnoresRight.Top = 3.875F;
      this._countSnoresRight.Width = 0.5625F;
      // 
      // _countHeartSupine
      //
      this._countHeartSupine.Border.BottomColor = System.Drawing.Color.Black;
      this._countHeartSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartSupine.Border.LeftColor = System.Drawing.Color.Black;
      this._countHeartSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartSupine.Border.RightColor = System.Drawing.Color.Black;
      this._countHeartSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartSupine.Border.TopColor = System.Drawing.Color.Black;
      this._countHeartSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartSupine.Height = 0.1875F;
      this._countHeartSupine.HyperLink = null;
      this._countHeartSupine.Left = 3.5F;
      this._countHeartSupine.MultiLine = false;
      this._countHeartSupine.Name = "_countHeartSupine";
      resources.ApplyResources(this._countHeartSupine, "_countHeartSupine");
      this._countHeartSupine.Text = null;
      this._countHeartSupine.Top = 3.3125F;
      this._countHeartSupine.Width = 0.4375F;
      // 
      // label108
      //
      this.label108.Border.BottomColor = System.Drawing.Color.Black;
      this.label108.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label108.Border.LeftColor = System.Drawing.Color.Black;
      this.label108.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label108.Border.RightColor = System.Drawing.Color.Black;
      this.label108.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label108.Border.TopColor = System.Drawing.Color.Black;
      this.label108.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label108.Height = 0.1875F;
      this.label108.HyperLink = null;
      this.label108.Left = 3.5F;
      this.label108.MultiLine = false;
      this.label108.Name = "label108";
      resources.ApplyResources(this.label108, "label108");
      this.label108.Top = 3.125F;
      this.label108.Width = 0.875F;
      // 
      // _countHeartProne
      //
      this._countHeartProne.Border.BottomColor = System.Drawing.Color.Black;
      this._countHeartProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartProne.Border.LeftColor = System.Drawing.Color.Black;
      this._countHeartProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartProne.Border.RightColor = System.Drawing.Color.Black;
      this._countHeartProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartProne.Border.TopColor = System.Drawing.Color.Black;
      this._countHeartProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartProne.Height = 0.1875F;
      this._countHeartProne.HyperLink = null;
      this._countHeartProne.Left = 3.5F;
      this._countHeartProne.MultiLine = false;
      this._countHeartProne.Name = "_countHeartProne";
      resources.ApplyResources(this._countHeartProne, "_countHeartProne");
      this._countHeartProne.Text = null;
      this._countHeartProne.Top = 3.5F;
      this._countHeartProne.Width = 0.4375F;
      // 
      // _countHeartLeft
      //
      this._countHeartLeft.Border.BottomColor = System.Drawing.Color.Black;
      this._countHeartLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartLeft.Border.LeftColor = System.Drawing.Color.Black;
      this._countHeartLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartLeft.Border.RightColor = System.Drawing.Color.Black;
      this._countHeartLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartLeft.Border.TopColor = System.Drawing.Color.Black;
      this._countHeartLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartLeft.Height = 0.1875F;
      this._countHeartLeft.HyperLink = null;
      this._countHeartLeft.Left = 3.5F;
      this._countHeartLeft.MultiLine = false;
      this._countHeartLeft.Name = "_countHeartLeft";
      resources.ApplyResources(this._countHeartLeft, "_countHeartLeft");
      this._countHeartLeft.Text = null;
      this._countHeartLeft.Top = 3.6875F;
      this._countHeartLeft.Width = 0.4375F;
      // 
      // _countHeartRight
      //
      this._countHeartRight.Border.BottomColor = System.Drawing.Color.Black;
      this._countHeartRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartRight.Border.LeftColor = System.Drawing.Color.Black;
      this._countHeartRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartRight.Border.RightColor = System.Drawing.Color.Black;
      this._countHeartRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartRight.Border.TopColor = System.Drawing.Color.Black;
      this._countHeartRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countHeartRight.Height = 0.1875F;
      this._countHeartRight.HyperLink = null;
      this._countHeartRight.Left = 3.5F;
      this._countHeartRight.MultiLine = false;
      this._countHeartRight.Name = "_countHeartRight";
      resources.ApplyResources(this._countHeartRight, "_countHeartRight");
      this._countHeartRight.Text = null;
      this._countHeartRight.Top = 3.875F;
      this._countHeartRight.Width = 0.4375F;
      // 
      // _countPulseSupine
      //
      this._countPulseSupine.Border.BottomColor = System.Drawing.Color.Black;
      this._countPulseSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseSupine.Border.LeftColor = System.Drawing.Color.Black;
      this._countPulseSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseSupine.Border.RightColor = System.Drawing.Color.Black;
      this._countPulseSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseSupine.Border.TopColor = System.Drawing.Color.Black;
      this._countPulseSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseSupine.Height = 0.1875F;
      this._countPulseSupine.HyperLink = null;
      this._countPulseSupine.Left = 3.9375F;
      this._countPulseSupine.MultiLine = false;
      this._countPulseSupine.Name = "_countPulseSupine";
      resources.ApplyResources(this._countPulseSupine, "_countPulseSupine");
      this._countPulseSupine.Text = null;
      this._countPulseSupine.Top = 3.3125F;
      this._countPulseSupine.Width = 0.4375F;
      // 
      // _countPulseProne
      //
      this._countPulseProne.Border.BottomColor = System.Drawing.Color.Black;
      this._countPulseProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseProne.Border.LeftColor = System.Drawing.Color.Black;
      this._countPulseProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseProne.Border.RightColor = System.Drawing.Color.Black;
      this._countPulseProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseProne.Border.TopColor = System.Drawing.Color.Black;
      this._countPulseProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseProne.Height = 0.1875F;
      this._countPulseProne.HyperLink = null;
      this._countPulseProne.Left = 3.9375F;
      this._countPulseProne.MultiLine = false;
      this._countPulseProne.Name = "_countPulseProne";
      resources.ApplyResources(this._countPulseProne, "_countPulseProne");
      this._countPulseProne.Text = null;
      this._countPulseProne.Top = 3.5F;
      this._countPulseProne.Width = 0.4375F;
      // 
      // _countPulseLeft
      //
      this._countPulseLeft.Border.BottomColor = System.Drawing.Color.Black;
      this._countPulseLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseLeft.Border.LeftColor = System.Drawing.Color.Black;
      this._countPulseLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseLeft.Border.RightColor = System.Drawing.Color.Black;
      this._countPulseLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseLeft.Border.TopColor = System.Drawing.Color.Black;
      this._countPulseLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseLeft.Height = 0.1875F;
      this._countPulseLeft.HyperLink = null;
      this._countPulseLeft.Left = 3.9375F;
      this._countPulseLeft.MultiLine = false;
      this._countPulseLeft.Name = "_countPulseLeft";
      resources.ApplyResources(this._countPulseLeft, "_countPulseLeft");
      this._countPulseLeft.Text = null;
      this._countPulseLeft.Top = 3.6875F;
      this._countPulseLeft.Width = 0.4375F;
      // 
      // _countPulseRight
      //
      this._countPulseRight.Border.BottomColor = System.Drawing.Color.Black;
      this._countPulseRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseRight.Border.LeftColor = System.Drawing.Color.Black;
      this._countPulseRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseRight.Border.RightColor = System.Drawing.Color.Black;
      this._countPulseRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseRight.Border.TopColor = System.Drawing.Color.Black;
      this._countPulseRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countPulseRight.Height = 0.1875F;
      this._countPulseRight.HyperLink = null;
      this._countPulseRight.Left = 3.9375F;
      this._countPulseRight.MultiLine = false;
      this._countPulseRight.Name = "_countPulseRight";
      resources.ApplyResources(this._countPulseRight, "_countPulseRight");
      this._countPulseRight.Text = null;
      this._countPulseRight.Top = 3.875F;
      this._countPulseRight.Width = 0.4375F;
      // 
      // _countAwakeningSupine
      //
      this._countAwakeningSupine.Border.BottomColor = System.Drawing.Color.Black;
      this._countAwakeningSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningSupine.Border.LeftColor = System.Drawing.Color.Black;
      this._countAwakeningSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningSupine.Border.RightColor = System.Drawing.Color.Black;
      this._countAwakeningSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningSupine.Border.TopColor = System.Drawing.Color.Black;
      this._countAwakeningSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningSupine.Height = 0.1875F;
      this._countAwakeningSupine.HyperLink = null;
      this._countAwakeningSupine.Left = 4.375F;
      this._countAwakeningSupine.MultiLine = false;
      this._countAwakeningSupine.Name = "_countAwakeningSupine";
      resources.ApplyResources(this._countAwakeningSupine, "_countAwakeningSupine");
      this._countAwakeningSupine.Text = null;
      this._countAwakeningSupine.Top = 3.3125F;
      this._countAwakeningSupine.Width = 0.6875F;
      // 
      // label121
      //
      this.label121.Border.BottomColor = System.Drawing.Color.Black;
      this.label121.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label121.Border.LeftColor = System.Drawing.Color.Black;
      this.label121.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label121.Border.RightColor = System.Drawing.Color.Black;
      this.label121.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label121.Border.TopColor = System.Drawing.Color.Black;
      this.label121.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label121.Height = 0.1875F;
      this.label121.HyperLink = null;
      this.label121.Left = 4.375F;
      this.label121.MultiLine = false;
      this.label121.Name = "label121";
      resources.ApplyResources(this.label121, "label121");
      this.label121.Top = 3.125F;
      this.label121.Width = 0.8125F;
      // 
      // _countAwakeningProne
      //
      this._countAwakeningProne.Border.BottomColor = System.Drawing.Color.Black;
      this._countAwakeningProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningProne.Border.LeftColor = System.Drawing.Color.Black;
      this._countAwakeningProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningProne.Border.RightColor = System.Drawing.Color.Black;
      this._countAwakeningProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningProne.Border.TopColor = System.Drawing.Color.Black;
      this._countAwakeningProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningProne.Height = 0.1875F;
      this._countAwakeningProne.HyperLink = null;
      this._countAwakeningProne.Left = 4.375F;
      this._countAwakeningProne.MultiLine = false;
      this._countAwakeningProne.Name = "_countAwakeningProne";
      resources.ApplyResources(this._countAwakeningProne, "_countAwakeningProne");
      this._countAwakeningProne.Text = null;
      this._countAwakeningProne.Top = 3.5F;
      this._countAwakeningProne.Width = 0.6875F;
      // 
      // _countAwakeningLeft
      //
      this._countAwakeningLeft.Border.BottomColor = System.Drawing.Color.Black;
      this._countAwakeningLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningLeft.Border.LeftColor = System.Drawing.Color.Black;
      this._countAwakeningLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningLeft.Border.RightColor = System.Drawing.Color.Black;
      this._countAwakeningLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningLeft.Border.TopColor = System.Drawing.Color.Black;
      this._countAwakeningLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningLeft.Height = 0.1875F;
      this._countAwakeningLeft.HyperLink = null;
      this._countAwakeningLeft.Left = 4.375F;
      this._countAwakeningLeft.MultiLine = false;
      this._countAwakeningLeft.Name = "_countAwakeningLeft";
      resources.ApplyResources(this._countAwakeningLeft, "_countAwakeningLeft");
      this._countAwakeningLeft.Text = null;
      this._countAwakeningLeft.Top = 3.6875F;
      this._countAwakeningLeft.Width = 0.6875F;
      // 
      // _countAwakeningRight
      //
      this._countAwakeningRight.Border.BottomColor = System.Drawing.Color.Black;
      this._countAwakeningRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningRight.Border.LeftColor = System.Drawing.Color.Black;
      this._countAwakeningRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningRight.Border.RightColor = System.Drawing.Color.Black;
      this._countAwakeningRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningRight.Border.TopColor = System.Drawing.Color.Black;
      this._countAwakeningRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._countAwakeningRight.Height = 0.1875F;
      this._countAwakeningRight.HyperLink = null;
      this._countAwakeningRight.Left = 4.375F;
      this._countAwakeningRight.MultiLine = false;
      this._countAwakeningRight.Name = "_countAwakeningRight";
      resources.ApplyResources(this._countAwakeningRight, "_countAwakeningRight");
      this._countAwakeningRight.Text = null;
      this._countAwakeningRight.Top = 3.875F;
      this._countAwakeningRight.Width = 0.6875F;
      // 
      // label84
      //
      this.label84.Border.BottomColor = System.Drawing.Color.Black;
      this.label84.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label84.Border.LeftColor = System.Drawing.Color.Black;
      this.label84.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label84.Border.RightColor = System.Drawing.Color.Black;
      this.label84.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label84.Border.TopColor = System.Drawing.Color.Black;
      this.label84.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label84.Height = 0.1875F;
      this.label84.HyperLink = null;
      this.label84.Left = 0F;
      this.label84.MultiLine = false;
      this.label84.Name = "label84";
      resources.ApplyResources(this.label84, "label84");
      this.label84.Top = 3.125F;
      this.label84.Width = 0.6875F;
      // 
      // label85
      //
      this.label85.Border.BottomColor = System.Drawing.Color.Black;
      this.label85.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label85.Border.LeftColor = System.Drawing.Color.Black;
      this.label85.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label85.Border.RightColor = System.Drawing.Color.Black;
      this.label85.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label85.Border.TopColor = System.Drawing.Color.Black;
      this.label85.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label85.Height = 0.1875F;
      this.label85.HyperLink = null;
      this.label85.Left = 0.6875F;
      this.label85.MultiLine = false;
      this.label85.Name = "label85";
      resources.ApplyResources(this.label85, "label85");
      this.label85.Top = 3.125F;
      this.label85.Width = 0.625F;
      // 
      // _indexAHSupine
      //
      this._indexAHSupine.Border.BottomColor = System.Drawing.Color.Black;
      this._indexAHSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHSupine.Border.LeftColor = System.Drawing.Color.Black;
      this._indexAHSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHSupine.Border.RightColor = System.Drawing.Color.Black;
      this._indexAHSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHSupine.Border.TopColor = System.Drawing.Color.Black;
      this._indexAHSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHSupine.Height = 0.1875F;
      this._indexAHSupine.HyperLink = null;
      this._indexAHSupine.Left = 0.6875F;
      this._indexAHSupine.MultiLine = false;
      this._indexAHSupine.Name = "_indexAHSupine";
      resources.ApplyResources(this._indexAHSupine, "_indexAHSupine");
      this._indexAHSupine.Text = null;
      this._indexAHSupine.Top = 3.3125F;
      this._indexAHSupine.Width = 0.625F;
      // 
      // _indexAHProne
      //
      this._indexAHProne.Border.BottomColor = System.Drawing.Color.Black;
      this._indexAHProne.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHProne.Border.LeftColor = System.Drawing.Color.Black;
      this._indexAHProne.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHProne.Border.RightColor = System.Drawing.Color.Black;
      this._indexAHProne.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHProne.Border.TopColor = System.Drawing.Color.Black;
      this._indexAHProne.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHProne.Height = 0.1875F;
      this._indexAHProne.HyperLink = null;
      this._indexAHProne.Left = 0.6875F;
      this._indexAHProne.MultiLine = false;
      this._indexAHProne.Name = "_indexAHProne";
      resources.ApplyResources(this._indexAHProne, "_indexAHProne");
      this._indexAHProne.Text = null;
      this._indexAHProne.Top = 3.5F;
      this._indexAHProne.Width = 0.625F;
      // 
      // _indexAHLeft
      //
      this._indexAHLeft.Border.BottomColor = System.Drawing.Color.Black;
      this._indexAHLeft.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHLeft.Border.LeftColor = System.Drawing.Color.Black;
      this._indexAHLeft.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHLeft.Border.RightColor = System.Drawing.Color.Black;
      this._indexAHLeft.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHLeft.Border.TopColor = System.Drawing.Color.Black;
      this._indexAHLeft.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHLeft.Height = 0.1875F;
      this._indexAHLeft.HyperLink = null;
      this._indexAHLeft.Left = 0.6875F;
      this._indexAHLeft.MultiLine = false;
      this._indexAHLeft.Name = "_indexAHLeft";
      resources.ApplyResources(this._indexAHLeft, "_indexAHLeft");
      this._indexAHLeft.Text = null;
      this._indexAHLeft.Top = 3.6875F;
      this._indexAHLeft.Width = 0.625F;
      // 
      // _indexAHRight
      //
      this._indexAHRight.Border.BottomColor = System.Drawing.Color.Black;
      this._indexAHRight.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHRight.Border.LeftColor = System.Drawing.Color.Black;
      this._indexAHRight.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHRight.Border.RightColor = System.Drawing.Color.Black;
      this._indexAHRight.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHRight.Border.TopColor = System.Drawing.Color.Black;
      this._indexAHRight.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._indexAHRight.Height = 0.1875F;
      this._indexAHRight.HyperLink = null;
      this._indexAHRight.Left = 0.6875F;
      this._indexAHRight.MultiLine = false;
      this._indexAHRight.Name = "_indexAHRight";
      resources.ApplyResources(this._indexAHRight, "_indexAHRight");
      this._indexAHRight.Text = null;
      this._indexAHRight.Top = 3.875F;
      this._indexAHRight.Width = 0.625F;
      // 
      // label105
      //
      this.label105.Border.BottomColor = System.Drawing.Color.Black;
      this.label105.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label105.Border.LeftColor = System.Drawing.Color.Black;
      this.label105.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label105.Border.RightColor = System.Drawing.Color.Black;
      this.label105.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label105.Border.TopColor = System.Drawing.Color.Black;
      this.label105.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label105.Height = 0.1875F;
      this.label105.HyperLink = null;
      this.label105.Left = 0F;
      this.label105.MultiLine = false;
      this.label105.Name = "label105";
      resources.ApplyResources(this.label105, "label105");
      this.label105.Top = 3.3125F;
      this.label105.Width = 0.8125F;
      // 
      // label106
      //
      this.label106.Border.BottomColor = System.Drawing.Color.Black;
      this.label106.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label106.Border.LeftColor = System.Drawing.Color.Black;
      this.label106.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label106.Border.RightColor = System.Drawing.Color.Black;
      this.label106.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label106.Border.TopColor = System.Drawing.Color.Black;
      this.label106.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label106.Height = 0.1875F;
      this.label106.HyperLink = null;
      this.label106.Left = 0F;
      this.label106.MultiLine = false;
      this.label106.Name = "label106";
      resources.ApplyResources(this.label106, "label106");
      this.label106.Top = 3.5F;
      this.label106.Width = 0.8125F;
      // 
      // label112
      //
      this.label112.Border.BottomColor = System.Drawing.Color.Black;
      this.label112.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label112.Border.LeftColor = System.Drawing.Color.Black;
      this.label112.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label112.Border.RightColor = System.Drawing.Color.Black;
      this.label112.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label112.Border.TopColor = System.Drawing.Color.Black;
      this.label112.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label112.Height = 0.1875F;
      this.label112.HyperLink = null;
      this.label112.Left = 0F;
      this.label112.MultiLine = false;
      this.label112.Name = "label112";
      resources.ApplyResources(this.label112, "label112");
      this.label112.Top = 3.6875F;
      this.label112.Width = 0.8125F;
      // 
      // label113
      //
      this.label113.Border.BottomColor = System.Drawing.Color.Black;
      this.label113.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label113.Border.LeftColor = System.Drawing.Color.Black;
      this.label113.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label113.Border.RightColor = System.Drawing.Color.Black;
      this.label113.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label113.Border.TopColor = System.Drawing.Color.Black;
      this.label113.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this.label113.Height = 0.1875F;
      this.label113.HyperLink = null;
      this.label113.Left = 0F;
      this.label113.MultiLine = false;
      this.label113.Name = "label113";
      resources.ApplyResources(this.label113, "label113");
      this.label113.Top = 3.875F;
      this.label113.Width = 0.8125F;
      // 
      // _oximetryEventsTotal
      //
      this._oximetryEventsTotal.Border.BottomColor = System.Drawing.Color.Black;
      this._oximetryEventsTotal.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryEventsTotal.Border.LeftColor = System.Drawing.Color.Black;
      this._oximetryEventsTotal.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryEventsTotal.Border.RightColor = System.Drawing.Color.Black;
      this._oximetryEventsTotal.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryEventsTotal.Border.TopColor = System.Drawing.Color.Black;
      this._oximetryEventsTotal.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryEventsTotal.Height = 0.1875F;
      this._oximetryEventsTotal.HyperLink = null;
      this._oximetryEventsTotal.Left = 6.8125F;
      this._oximetryEventsTotal.MultiLine = false;
      this._oximetryEventsTotal.Name = "_oximetryEventsTotal";
      resources.ApplyResources(this._oximetryEventsTotal, "_oximetryEventsTotal");
      this._oximetryEventsTotal.Text = null;
      this._oximetryEventsTotal.Top = 1.5625F;
      this._oximetryEventsTotal.Width = 0.5F;
      // 
      // _oximetryAverageLowO2
      //
      this._oximetryAverageLowO2.Border.BottomColor = System.Drawing.Color.Black;
      this._oximetryAverageLowO2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryAverageLowO2.Border.LeftColor = System.Drawing.Color.Black;
      this._oximetryAverageLowO2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryAverageLowO2.Border.RightColor = System.Drawing.Color.Black;
      this._oximetryAverageLowO2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryAverageLowO2.Border.TopColor = System.Drawing.Color.Black;
      this._oximetryAverageLowO2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryAverageLowO2.Height = 0.1875F;
      this._oximetryAverageLowO2.HyperLink = null;
      this._oximetryAverageLowO2.Left = 6.8125F;
      this._oximetryAverageLowO2.MultiLine = false;
      this._oximetryAverageLowO2.Name = "_oximetryAverageLowO2";
      resources.ApplyResources(this._oximetryAverageLowO2, "_oximetryAverageLowO2");
      this._oximetryAverageLowO2.Text = null;
      this._oximetryAverageLowO2.Top = 1.75F;
      this._oximetryAverageLowO2.Width = 0.5F;
      // 
      // _oximetryEventsLT90
      //
      this._oximetryEventsLT90.Border.BottomColor = System.Drawing.Color.Black;
      this._oximetryEventsLT90.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryEventsLT90.Border.LeftColor = System.Drawing.Color.Black;
      this._oximetryEventsLT90.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryEventsLT90.Border.RightColor = System.Drawing.Color.Black;
      this._oximetryEventsLT90.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryEventsLT90.Border.TopColor = System.Drawing.Color.Black;
      this._oximetryEventsLT90.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryEventsLT90.Height = 0.1875F;
      this._oximetryEventsLT90.HyperLink = null;
      this._oximetryEventsLT90.Left = 6.8125F;
      this._oximetryEventsLT90.MultiLine = false;
      this._oximetryEventsLT90.Name = "_oximetryEventsLT90";
      resources.ApplyResources(this._oximetryEventsLT90, "_oximetryEventsLT90");
      this._oximetryEventsLT90.Text = null;
      this._oximetryEventsLT90.Top = 1.9375F;
      this._oximetryEventsLT90.Width = 0.5F;
      // 
      // _oximetryAverageLow02LT90
      //
      this._oximetryAverageLow02LT90.Border.BottomColor = System.Drawing.Color.Black;
      this._oximetryAverageLow02LT90.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryAverageLow02LT90.Border.LeftColor = System.Drawing.Color.Black;
      this._oximetryAverageLow02LT90.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._oximetryAverageLow02LT90.Border.RightColor = System.Drawing.Color.Black;
    }
  }
}
