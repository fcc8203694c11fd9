/*
 * Positions the remaining detail-section controls, adds them to that section, sets page size and
 * text styles, then ends each control's batch initialization.
 */
using System;
using System.Drawing;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using DataDynamics.ActiveReports.Document;

namespace BraneRix.PSGReportParts
{
	/// <summary>
	/// Summary report
	/// </summary>
	public partial class SummaryReportPart : ActiveReport, IReportPart, BraneRix.ReportEngine.IReportPeriodsProvider
	{
		/// <summary>
		/// Expects every control here to exist already, and ends their ISupportInitialize batch, so
		/// BeginInit must come first.
		/// </summary>
		private void InitializeComponentPart5()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryReportPart));
			this._oximetryAverageLow02LT90.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryAverageLow02LT90.Border.TopColor = System.Drawing.Color.Black;
			this._oximetryAverageLow02LT90.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryAverageLow02LT90.Height = 0.1875F;
			this._oximetryAverageLow02LT90.HyperLink = null;
			this._oximetryAverageLow02LT90.Left = 6.8125F;
			this._oximetryAverageLow02LT90.MultiLine = false;
			this._oximetryAverageLow02LT90.Name = "_oximetryAverageLow02LT90";
			resources.ApplyResources(this._oximetryAverageLow02LT90, "_oximetryAverageLow02LT90");
			this._oximetryAverageLow02LT90.Text = null;
			this._oximetryAverageLow02LT90.Top = 2.125F;
			this._oximetryAverageLow02LT90.Width = 0.5F;
			this._oximetryTimeBelow90.Border.BottomColor = System.Drawing.Color.Black;
			this._oximetryTimeBelow90.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryTimeBelow90.Border.LeftColor = System.Drawing.Color.Black;
			this._oximetryTimeBelow90.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryTimeBelow90.Border.RightColor = System.Drawing.Color.Black;
			this._oximetryTimeBelow90.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryTimeBelow90.Border.TopColor = System.Drawing.Color.Black;
			this._oximetryTimeBelow90.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryTimeBelow90.Height = 0.1875F;
			this._oximetryTimeBelow90.HyperLink = null;
			this._oximetryTimeBelow90.Left = 6.8125F;
			this._oximetryTimeBelow90.MultiLine = false;
			this._oximetryTimeBelow90.Name = "_oximetryTimeBelow90";
			resources.ApplyResources(this._oximetryTimeBelow90, "_oximetryTimeBelow90");
			this._oximetryTimeBelow90.Text = null;
			this._oximetryTimeBelow90.Top = 2.3125F;
			this._oximetryTimeBelow90.Width = 0.5F;
			this._oximetryBasalO2.Border.BottomColor = System.Drawing.Color.Black;
			this._oximetryBasalO2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryBasalO2.Border.LeftColor = System.Drawing.Color.Black;
			this._oximetryBasalO2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryBasalO2.Border.RightColor = System.Drawing.Color.Black;
			this._oximetryBasalO2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryBasalO2.Border.TopColor = System.Drawing.Color.Black;
			this._oximetryBasalO2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryBasalO2.Height = 0.1875F;
			this._oximetryBasalO2.HyperLink = null;
			this._oximetryBasalO2.Left = 6.8125F;
			this._oximetryBasalO2.MultiLine = false;
			this._oximetryBasalO2.Name = "_oximetryBasalO2";
			resources.ApplyResources(this._oximetryBasalO2, "_oximetryBasalO2");
			this._oximetryBasalO2.Text = null;
			this._oximetryBasalO2.Top = 2.5F;
			this._oximetryBasalO2.Width = 0.5F;
			this._oximetryMinimumO2.Border.BottomColor = System.Drawing.Color.Black;
			this._oximetryMinimumO2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryMinimumO2.Border.LeftColor = System.Drawing.Color.Black;
			this._oximetryMinimumO2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryMinimumO2.Border.RightColor = System.Drawing.Color.Black;
			this._oximetryMinimumO2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryMinimumO2.Border.TopColor = System.Drawing.Color.Black;
			this._oximetryMinimumO2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._oximetryMinimumO2.Height = 0.1875F;
			this._oximetryMinimumO2.HyperLink = null;
			this._oximetryMinimumO2.Left = 6.8125F;
			this._oximetryMinimumO2.MultiLine = false;
			this._oximetryMinimumO2.Name = "_oximetryMinimumO2";
			resources.ApplyResources(this._oximetryMinimumO2, "_oximetryMinimumO2");
			this._oximetryMinimumO2.Text = null;
			this._oximetryMinimumO2.Top = 2.6875F;
			this._oximetryMinimumO2.Width = 0.5F;
			this.label130.Border.BottomColor = System.Drawing.Color.Black;
			this.label130.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label130.Border.LeftColor = System.Drawing.Color.Black;
			this.label130.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label130.Border.RightColor = System.Drawing.Color.Black;
			this.label130.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label130.Border.TopColor = System.Drawing.Color.Black;
			this.label130.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label130.Height = 0.1875F;
			this.label130.HyperLink = null;
			this.label130.Left = 5.3125F;
			this.label130.Name = "label130";
			resources.ApplyResources(this.label130, "label130");
			this.label130.Top = 3.3125F;
			this.label130.Width = 1.5F;
			this._activitySleepTime.Border.BottomColor = System.Drawing.Color.Black;
			this._activitySleepTime.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepTime.Border.LeftColor = System.Drawing.Color.Black;
			this._activitySleepTime.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepTime.Border.RightColor = System.Drawing.Color.Black;
			this._activitySleepTime.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepTime.Border.TopColor = System.Drawing.Color.Black;
			this._activitySleepTime.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepTime.Height = 0.1875F;
			this._activitySleepTime.HyperLink = null;
			this._activitySleepTime.Left = 6.8125F;
			this._activitySleepTime.MultiLine = false;
			this._activitySleepTime.Name = "_activitySleepTime";
			resources.ApplyResources(this._activitySleepTime, "_activitySleepTime");
			this._activitySleepTime.Text = null;
			this._activitySleepTime.Top = 3.3125F;
			this._activitySleepTime.Width = 0.5F;
			this.label132.Border.BottomColor = System.Drawing.Color.Black;
			this.label132.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label132.Border.LeftColor = System.Drawing.Color.Black;
			this.label132.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label132.Border.RightColor = System.Drawing.Color.Black;
			this.label132.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label132.Border.TopColor = System.Drawing.Color.Black;
			this.label132.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label132.Height = 0.1875F;
			this.label132.HyperLink = null;
			this.label132.Left = 5.3125F;
			this.label132.Name = "label132";
			resources.ApplyResources(this.label132, "label132");
			this.label132.Top = 3.5F;
			this.label132.Width = 1.5F;
			this._activitySleepOnset.Border.BottomColor = System.Drawing.Color.Black;
			this._activitySleepOnset.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepOnset.Border.LeftColor = System.Drawing.Color.Black;
			this._activitySleepOnset.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepOnset.Border.RightColor = System.Drawing.Color.Black;
			this._activitySleepOnset.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepOnset.Border.TopColor = System.Drawing.Color.Black;
			this._activitySleepOnset.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepOnset.Height = 0.1875F;
			this._activitySleepOnset.HyperLink = null;
			this._activitySleepOnset.Left = 6.8125F;
			this._activitySleepOnset.MultiLine = false;
			this._activitySleepOnset.Name = "_activitySleepOnset";
			resources.ApplyResources(this._activitySleepOnset, "_activitySleepOnset");
			this._activitySleepOnset.Text = null;
			this._activitySleepOnset.Top = 3.5F;
			this._activitySleepOnset.Width = 0.5F;
			this.label134.Border.BottomColor = System.Drawing.Color.Black;
			this.label134.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label134.Border.LeftColor = System.Drawing.Color.Black;
			this.label134.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label134.Border.RightColor = System.Drawing.Color.Black;
			this.label134.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label134.Border.TopColor = System.Drawing.Color.Black;
			this.label134.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label134.Height = 0.1875F;
			this.label134.HyperLink = null;
			this.label134.Left = 5.3125F;
			this.label134.Name = "label134";
			resources.ApplyResources(this.label134, "label134");
			this.label134.Top = 3.6875F;
			this.label134.Width = 1.5F;
			this._activitySleepEfficecny.Border.BottomColor = System.Drawing.Color.Black;
			this._activitySleepEfficecny.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepEfficecny.Border.LeftColor = System.Drawing.Color.Black;
			this._activitySleepEfficecny.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepEfficecny.Border.RightColor = System.Drawing.Color.Black;
			this._activitySleepEfficecny.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepEfficecny.Border.TopColor = System.Drawing.Color.Black;
			this._activitySleepEfficecny.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._activitySleepEfficecny.Height = 0.1875F;
			this._activitySleepEfficecny.HyperLink = null;
			this._activitySleepEfficecny.Left = 6.8125F;
			this._activitySleepEfficecny.MultiLine = false;
			this._activitySleepEfficecny.Name = "_activitySleepEfficecny";
			resources.ApplyResources(this._activitySleepEfficecny, "_activitySleepEfficecny");
			this._activitySleepEfficecny.Text = null;
			this._activitySleepEfficecny.Top = 3.6875F;
			this._activitySleepEfficecny.Width = 0.5F;
			this.label24.Border.BottomColor = System.Drawing.Color.Black;
			this.label24.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label24.Border.LeftColor = System.Drawing.Color.Black;
			this.label24.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label24.Border.RightColor = System.Drawing.Color.Black;
			this.label24.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label24.Border.TopColor = System.Drawing.Color.Black;
			this.label24.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label24.Height = 0.1875F;
			this.label24.HyperLink = null;
			this.label24.Left = 0F;
			this.label24.MultiLine = false;
			this.label24.Name = "label24";
			resources.ApplyResources(this.label24, "label24");
			this.label24.Top = 2.5F;
			this.label24.Width = 1.3125F;
			this._artifactualAandH.Border.BottomColor = System.Drawing.Color.Black;
			this._artifactualAandH.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualAandH.Border.LeftColor = System.Drawing.Color.Black;
			this._artifactualAandH.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualAandH.Border.RightColor = System.Drawing.Color.Black;
			this._artifactualAandH.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualAandH.Border.TopColor = System.Drawing.Color.Black;
			this._artifactualAandH.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualAandH.Height = 0.1875F;
			this._artifactualAandH.HyperLink = null;
			this._artifactualAandH.Left = 1.3125F;
			this._artifactualAandH.MultiLine = false;
			this._artifactualAandH.Name = "_artifactualAandH";
			resources.ApplyResources(this._artifactualAandH, "_artifactualAandH");
			this._artifactualAandH.Text = null;
			this._artifactualAandH.Top = 2.5F;
			this._artifactualAandH.Width = 0.375F;
			this._artifactualDesats.Border.BottomColor = System.Drawing.Color.Black;
			this._artifactualDesats.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualDesats.Border.LeftColor = System.Drawing.Color.Black;
			this._artifactualDesats.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualDesats.Border.RightColor = System.Drawing.Color.Black;
			this._artifactualDesats.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualDesats.Border.TopColor = System.Drawing.Color.Black;
			this._artifactualDesats.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualDesats.Height = 0.1875F;
			this._artifactualDesats.HyperLink = null;
			this._artifactualDesats.Left = 2.375F;
			this._artifactualDesats.MultiLine = false;
			this._artifactualDesats.Name = "_artifactualDesats";
			resources.ApplyResources(this._artifactualDesats, "_artifactualDesats");
			this._artifactualDesats.Text = null;
			this._artifactualDesats.Top = 2.5F;
			this._artifactualDesats.Width = 0.5625F;
			this.label29.Border.BottomColor = System.Drawing.Color.Black;
			this.label29.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label29.Border.LeftColor = System.Drawing.Color.Black;
			this.label29.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label29.Border.RightColor = System.Drawing.Color.Black;
			this.label29.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label29.Border.TopColor = System.Drawing.Color.Black;
			this.label29.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label29.Height = 0.1875F;
			this.label29.HyperLink = null;
			this.label29.Left = 2.9375F;
			this.label29.MultiLine = false;
			this.label29.Name = "label29";
			resources.ApplyResources(this.label29, "label29");
			this.label29.Text = null;
			this.label29.Top = 2.5F;
			this.label29.Width = 0.5625F;
			this._artifactualHeart.Border.BottomColor = System.Drawing.Color.Black;
			this._artifactualHeart.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualHeart.Border.LeftColor = System.Drawing.Color.Black;
			this._artifactualHeart.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualHeart.Border.RightColor = System.Drawing.Color.Black;
			this._artifactualHeart.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualHeart.Border.TopColor = System.Drawing.Color.Black;
			this._artifactualHeart.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualHeart.Height = 0.1875F;
			this._artifactualHeart.HyperLink = null;
			this._artifactualHeart.Left = 3.5F;
			this._artifactualHeart.MultiLine = false;
			this._artifactualHeart.Name = "_artifactualHeart";
			resources.ApplyResources(this._artifactualHeart, "_artifactualHeart");
			this._artifactualHeart.Text = null;
			this._artifactualHeart.Top = 2.5F;
			this._artifactualHeart.Width = 0.4375F;
			this._artifactualPulse.Border.BottomColor = System.Drawing.Color.Black;
			this._artifactualPulse.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualPulse.Border.LeftColor = System.Drawing.Color.Black;
			this._artifactualPulse.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualPulse.Border.RightColor = System.Drawing.Color.Black;
			this._artifactualPulse.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualPulse.Border.TopColor = System.Drawing.Color.Black;
			this._artifactualPulse.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._artifactualPulse.Height = 0.1875F;
			this._artifactualPulse.HyperLink = null;
			this._artifactualPulse.Left = 3.9375F;
			this._artifactualPulse.MultiLine = false;
			this._artifactualPulse.Name = "_artifactualPulse";
			resources.ApplyResources(this._artifactualPulse, "_artifactualPulse");
			this._artifactualPulse.Text = null;
			this._artifactualPulse.Top = 2.5F;
			this._artifactualPulse.Width = 0.4375F;
			this.label33.Border.BottomColor = System.Drawing.Color.Black;
			this.label33.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label33.Border.LeftColor = System.Drawing.Color.Black;
			this.label33.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label33.Border.RightColor = System.Drawing.Color.Black;
			this.label33.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label33.Border.TopColor = System.Drawing.Color.Black;
			this.label33.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label33.Height = 0.1875F;
			this.label33.HyperLink = null;
			this.label33.Left = 4.375F;
			this.label33.MultiLine = false;
			this.label33.Name = "label33";
			resources.ApplyResources(this.label33, "label33");
			this.label33.Text = null;
			this.label33.Top = 2.5F;
			this.label33.Width = 0.6875F;
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
									this.shape4,
									this.shape3,
									this.shape2,
									this.shape1,
									this.label1,
									this.label2,
									this.label3,
									this.label4,
									this.label5,
									this.label6,
									this.label7,
									this.label8,
									this.label9,
									this.label10,
									this.label11,
									this.label12,
									this.label13,
									this.label14,
									this.label15,
									this.label16,
									this.label17,
									this._lastNameLabel,
									this._firstNameLabel,
									this._dobLabel,
									this._heightLabel,
									this._weightLabel,
									this._ageLabel,
									this._bmiLabel,
									this._info1Label,
									this._caseRecordedOnLabel,
									this._idNumberLabel,
									this._info2Label,
									this.label18,
									this.label19,
									this.label20,
									this.label21,
									this.label22,
									this.label23,
									this._totalEventsAandH,
									this.label25,
									this._timeInEventsAandH,
									this._averageEventDurationAandH,
									this._indexAandH,
									this._adjustedIndexAandH,
									this._longestEventAandH,
									this._totalEventsAorH,
									this.label32,
									this._timeInEventsAorH,
									this._averageEventDurationAorH,
									this._indexAorH,
									this._adjustedIndexAorH,
									this._longestEventAorH,
									this._totalEventsDesat,
									this.label39,
									this._timeInEventsDesats,
									this._averageEventDurationDesat,
									this._indexDesats,
									this._adjustedIndexDesats,
									this._longestEventDesats,
									this._totalEventsSnores,
									this.label46,
									this._timeInEventsSnores,
									this._averageEventDurationSnores,
									this._indexSnores,
									this._adjustedIndexSnores,
									this._longestEventSnores,
									this._totalEventsHeart,
									this.label53,
									this._timeInEventsHeart,
									this._averageEventDurationHeart,
									this._indexHeart,
									this._adjustedIndexHeart,
									this._longestEventHeart,
									this._totalEventsPulse,
									this._timeInEventsPulse,
									this._averageEventDurationPulse,
									this._indexPulse,
									this._adjustedIndexPulse,
									this._longestEventPulse,
									this._totalEventsAwakenings,
									this.label66,
									this._timeInEventsAwakenings,
									this._averageEventDurationAwakenings,
									this._indexAwakenings,
									this._adjustedIndexAwakenings,
									this._longestEventAwakenings,
									this.label72,
									this.label73,
									this.label74,
									this.label75,
									this.label76,
									this.label77,
									this.label78,
									this._countAandHSupine,
									this.label80,
									this._countAandHProne,
									this._countAandHLeft,
									this._countAandHRight,
									this._countAorHSupine,
									this.label87,
									this._countAorHProne,
									this._countAorHLeft,
									this._countAorHRight,
									this._countDesatsSupine,
									this.label94,
									this._countDesatsProne,
									this._countDesatsLeft,
									this._countDesatsRight,
									this._countSnoresSupine,
									this.label101,
									this._countSnoresProne,
									this._countSnoresLeft,
									this._countSnoresRight,
									this._countHeartSupine,
									this.label108,
									this._countHeartProne,
									this._countHeartLeft,
									this._countHeartRight,
									this._countPulseSupine,
									this._countPulseProne,
									this._countPulseLeft,
									this._countPulseRight,
									this._countAwakeningSupine,
									this.label121,
									this._countAwakeningProne,
									this._countAwakeningLeft,
									this._countAwakeningRight,
									this.label84,
									this.label85,
									this._indexAHSupine,
									this._indexAHProne,
									this._indexAHLeft,
									this._indexAHRight,
									this.label105,
									this.label106,
									this.label112,
									this.label113,
									this._oximetryEventsTotal,
									this._oximetryAverageLowO2,
									this._oximetryEventsLT90,
									this._oximetryAverageLow02LT90,
									this._oximetryTimeBelow90,
									this._oximetryBasalO2,
									this._oximetryMinimumO2,
									this.label130,
									this._activitySleepTime,
									this.label132,
									this._activitySleepOnset,
									this.label134,
									this._activitySleepEfficecny,
									this.label24,
									this._artifactualAandH,
									this._artifactualDesats,
									this.label29,
									this._artifactualHeart,
									this._artifactualPulse,
									this.label33,
									this._companyNameLabel,
									this.line1});
			this.detail.Height = 4.354167F;
			this.detail.KeepTogether = true;
			this.detail.Name = "detail";
			this.detail.Format += new System.EventHandler(this.detail_Format);
			//
			// shape4
			//
			this.shape4.Border.BottomColor = Color.Black;
			this.shape4.Border.BottomStyle = BorderLineStyle.None;
			this.shape4.Border.LeftColor = Color.Black;
			this.shape4.Border.LeftStyle = BorderLineStyle.None;
			this.shape4.Border.RightColor = Color.Black;
			this.shape4.Border.RightStyle = BorderLineStyle.None;
			this.shape4.Border.TopColor = Color.Black;
			this.shape4.Border.TopStyle = BorderLineStyle.None;
			this.shape4.Height = 0.1875F;
			this.shape4.Left = 5.3125F;
			this.shape4.Name = "shape4";
			this.shape4.RoundingRadius = 9.999999F;
			this.shape4.Top = 3.6875F;
			this.shape4.Width = 2F;
			//
			// shape3
			//
			this.shape3.Border.BottomColor = Color.Black;
			this.shape3.Border.BottomStyle = BorderLineStyle.None;
			this.shape3.Border.LeftColor = Color.Black;
			this.shape3.Border.LeftStyle = BorderLineStyle.None;
			this.shape3.Border.RightColor = Color.Black;
			this.shape3.Border.RightStyle = BorderLineStyle.None;
			this.shape3.Border.TopColor = Color.Black;
			this.shape3.Border.TopStyle = BorderLineStyle.None;
			this.shape3.Height = 0.1875F;
			this.shape3.Left = 5.3125F;
			this.shape3.Name = "shape3";
			this.shape3.RoundingRadius = 9.999999F;
			this.shape3.Top = 2.6875F;
			this.shape3.Width = 2F;
			//
			// shape2
			//
			this.shape2.Border.BottomColor = Color.Black;
			this.shape2.Border.BottomStyle = BorderLineStyle.None;
			this.shape2.Border.LeftColor = Color.Black;
			this.shape2.Border.LeftStyle = BorderLineStyle.None;
			this.shape2.Border.RightColor = Color.Black;
			this.shape2.Border.RightStyle = BorderLineStyle.None;
			this.shape2.Border.TopColor = Color.Black;
			this.shape2.Border.TopStyle = BorderLineStyle.None;
			this.shape2.Height = 0.1875F;
			this.shape2.Left = 0F;
			this.shape2.Name = "shape2";
			this.shape2.RoundingRadius = 9.999999F;
			this.shape2.Top = 2.6875F;
			this.shape2.Width = 5.1875F;
			//
			// shape1
			//
			this.shape1.Border.BottomColor = Color.Black;
			this.shape1.Border.BottomStyle = BorderLineStyle.None;
			this.shape1.Border.LeftColor = Color.Black;
			this.shape1.Border.LeftStyle = BorderLineStyle.None;
			this.shape1.Border.RightColor = Color.Black;
			this.shape1.Border.RightStyle = BorderLineStyle.None;
			this.shape1.Border.TopColor = Color.Black;
			this.shape1.Border.TopStyle = BorderLineStyle.None;
			this.shape1.Height = 0.1875F;
			this.shape1.Left = 0F;
			this.shape1.Name = "shape1";
			this.shape1.RoundingRadius = 9.999999F;
			this.shape1.Top = 1.75F;
			this.shape1.Width = 5.1875F;
			//
			// _companyNameLabel
			//
			this._companyNameLabel.Border.BottomColor = Color.Black;
			this._companyNameLabel.Border.BottomStyle = BorderLineStyle.None;
			this._companyNameLabel.Border.LeftColor = Color.Black;
			this._companyNameLabel.Border.LeftStyle = BorderLineStyle.None;
			this._companyNameLabel.Border.RightColor = Color.Black;
			this._companyNameLabel.Border.RightStyle = BorderLineStyle.None;
			this._companyNameLabel.Border.TopColor = Color.Black;
			this._companyNameLabel.Border.TopStyle = BorderLineStyle.None;
			this._companyNameLabel.Height = 0.5625F;
			this._companyNameLabel.HyperLink = null;
			this._companyNameLabel.Left = 5.375F;
			this._companyNameLabel.Name = "_companyNameLabel";
			resources.ApplyResources(this._companyNameLabel, "_companyNameLabel");
			this._companyNameLabel.Top = 0F;
			this._companyNameLabel.Width = 2F;
			//
			// line1
			//
			this.line1.Border.BottomColor = Color.Black;
			this.line1.Border.BottomStyle = BorderLineStyle.None;
			this.line1.Border.LeftColor = Color.Black;
			this.line1.Border.LeftStyle = BorderLineStyle.None;
			this.line1.Border.RightColor = Color.Black;
			this.line1.Border.RightStyle = BorderLineStyle.None;
			this.line1.Border.TopColor = Color.Black;
			this.line1.Border.TopStyle = BorderLineStyle.None;
			this.line1.Height = 0F;
			this.line1.Left = 0F;
			this.line1.LineWeight = 3F;
			this.line1.Name = "line1";
			this.line1.Top = 0.5625F;
			this.line1.Width = 7.4375F;
			this.line1.X1 = 0F;
			this.line1.X2 = 7.4375F;
			this.line1.Y1 = 0.5625F;
			this.line1.Y2 = 0.5625F;
			// 
			// SummaryReportPart
			// 
			this.MasterReport= false;
			this.PageSettings.PaperHeight = 11F;
			this.PageSettings.PaperWidth = 8.5F;
			this.PrintWidth = 7.458333F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._lastNameLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._firstNameLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dobLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._heightLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._weightLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ageLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._bmiLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._info1Label)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._caseRecordedOnLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._idNumberLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._info2Label)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsAandH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsAandH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationAandH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAandH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexAandH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventAandH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsAorH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsAorH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationAorH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAorH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexAorH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventAorH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsDesat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label39)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsDesats)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationDesat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexDesats)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexDesats)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventDesats)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsSnores)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label46)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsSnores)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationSnores)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexSnores)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexSnores)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventSnores)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsHeart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label53)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsHeart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationHeart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexHeart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexHeart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventHeart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsPulse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsPulse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationPulse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexPulse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexPulse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventPulse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsAwakenings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label66)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsAwakenings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationAwakenings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAwakenings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexAwakenings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventAwakenings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label72)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label73)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label74)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label75)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label76)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label77)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label78)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAandHSupine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label80)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAandHProne)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAandHLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAandHRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAorHSupine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label87)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAorHProne)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAorHLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAorHRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countDesatsSupine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label94)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countDesatsProne)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countDesatsLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countDesatsRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countSnoresSupine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label101)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countSnoresProne)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countSnoresLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countSnoresRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countHeartSupine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label108)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countHeartProne)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countHeartLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countHeartRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countPulseSupine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countPulseProne)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countPulseLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countPulseRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAwakeningSupine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label121)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAwakeningProne)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAwakeningLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countAwakeningRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label84)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label85)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAHSupine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAHProne)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAHLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAHRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label105)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label106)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label112)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label113)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryEventsTotal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryAverageLowO2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryEventsLT90)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryAverageLow02LT90)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryTimeBelow90)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryBasalO2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryMinimumO2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label130)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._activitySleepTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label132)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._activitySleepOnset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label134)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._activitySleepEfficecny)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._artifactualAandH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._artifactualDesats)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label29)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._artifactualHeart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._artifactualPulse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label33)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._companyNameLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
	}
}
