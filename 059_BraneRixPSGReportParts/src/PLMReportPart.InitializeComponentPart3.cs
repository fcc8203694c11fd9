/*
 * Lays out part of a report's detail section as rows: text labels paired with right-aligned,
 * gray-backed value boxes whose Text starts as null, followed by "s" unit labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.Statistics;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.CommonStrings;
using BraneRix.ApplicationModel;
using BraneRix.ReportEngine;


namespace BraneRix.PSGReportParts
{
    public partial class PLMReportPart : DataDynamics.ActiveReports.ActiveReport, IReportPart, IReportPeriodsProvider
    {
        /// <summary>
        /// Rows sit 0.1875 apart, matching each control's height. Each control is then added to
        /// detail's Controls, and detail_Format is attached to the section's Format event.
        /// </summary>
        private void InitializeComponentPart3()
        {
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Height = 0.1875F;
            this._lmDuringWakeLabel2.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Left = 0.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Name = "_lmDuringWakeLabel2";
            this._lmDuringWakeLabel2.Style = "";
            this._lmDuringWakeLabel2.Text = "LM during Wake:";
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Top = 0.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringWakeLabel2)).Width = 1.75F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmDuringWakeTotal.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Left = 2F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Name = "_plmDuringWakeTotal";
            this._plmDuringWakeTotal.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmDuringWakeTotal.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Top = 0.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeTotal)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmDuringWakeSupine.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Left = 2.625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Name = "_plmDuringWakeSupine";
            this._plmDuringWakeSupine.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmDuringWakeSupine.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Top = 0.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeSupine)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmExcludedByAHTotal.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Left = 2F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Name = "_plmExcludedByAHTotal";
            this._plmExcludedByAHTotal.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmExcludedByAHTotal.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Top = 1.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHTotal)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmExcludedByAHSupine.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Left = 2.625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Name = "_plmExcludedByAHSupine";
            this._plmExcludedByAHSupine.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmExcludedByAHSupine.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Top = 1.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmExcludedByAHSupine)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Height = 0.1875F;
            this._excludedBySDBLabel2.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Left = 0.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Name = "_excludedBySDBLabel2";
            this._excludedBySDBLabel2.Style = "";
            this._excludedBySDBLabel2.Text = "Excluded by A/H:";
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Top = 1.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._excludedBySDBLabel2)).Width = 1.75F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Height = 0.1875F;
            this._secondLabel6.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Left = 6.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Name = "_secondLabel6";
            this._secondLabel6.Style = "ddo-char-set: 0; text-align: left; font-size: 8.25pt; vertical-align: bottom; ";
            this._secondLabel6.Text = "s";
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Top = 1.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel6)).Width = 0.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Height = 0.1875F;
            this._secondLabel5.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Left = 5.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Name = "_secondLabel5";
            this._secondLabel5.Style = "ddo-char-set: 0; text-align: left; font-size: 8.25pt; vertical-align: bottom; ";
            this._secondLabel5.Text = "s";
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Top = 1.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel5)).Width = 0.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Height = 0.1875F;
            this._secondLabel4.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Left = 4.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Name = "_secondLabel4";
            this._secondLabel4.Style = "ddo-char-set: 0; text-align: left; font-size: 8.25pt; vertical-align: bottom; ";
            this._secondLabel4.Text = "s";
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Top = 1.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel4)).Width = 0.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmMaximumDuration.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Left = 5.5625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Name = "_plmMaximumDuration";
            this._plmMaximumDuration.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmMaximumDuration.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Top = 1.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMaximumDuration)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmMinimumDuration.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Left = 4.6875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Name = "_plmMinimumDuration";
            this._plmMinimumDuration.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmMinimumDuration.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Top = 1.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmMinimumDuration)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmAverageDuration.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Left = 3.8125F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Name = "_plmAverageDuration";
            this._plmAverageDuration.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmAverageDuration.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Top = 1.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmAverageDuration)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmIndex.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Left = 3.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Name = "_plmIndex";
            this._plmIndex.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmIndex.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Top = 1.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmIndex)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmCount.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Left = 2.4375F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Name = "_plmCount";
            this._plmCount.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmCount.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Top = 1.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmCount)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Height = 0.1875F;
            this._lmDuringPLMLabel.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Left = 0.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Name = "_lmDuringPLMLabel";
            this._lmDuringPLMLabel.Style = "";
            this._lmDuringPLMLabel.Text = "LMs during PLM (PLMs)";
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Top = 1.875F;
            ((DataDynamics.ActiveReports.ARControl)(this._lmDuringPLMLabel)).Width = 2.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Height = 0.1875F;
            this._plmsWithArousalLAbel.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Left = 0.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Name = "_plmsWithArousalLAbel";
            this._plmsWithArousalLAbel.Style = "";
            this._plmsWithArousalLAbel.Text = "PLMs with Arousal";
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Top = 2.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsWithArousalLAbel)).Width = 2.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmWithArousalCount.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Left = 2.4375F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Name = "_plmWithArousalCount";
            this._plmWithArousalCount.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmWithArousalCount.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Top = 2.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalCount)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmWithArousalIndex.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Left = 3.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Name = "_plmWithArousalIndex";
            this._plmWithArousalIndex.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmWithArousalIndex.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Top = 2.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalIndex)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmWithArousalAveDuration.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Left = 3.8125F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Name = "_plmWithArousalAveDuration";
            this._plmWithArousalAveDuration.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmWithArousalAveDuration.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Top = 2.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalAveDuration)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmWithArousalMinDuration.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Left = 4.6875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Name = "_plmWithArousalMinDuration";
            this._plmWithArousalMinDuration.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmWithArousalMinDuration.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Top = 2.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMinDuration)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmWithArousalMaxDuration.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Left = 5.5625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Name = "_plmWithArousalMaxDuration";
            this._plmWithArousalMaxDuration.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmWithArousalMaxDuration.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Top = 2.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmWithArousalMaxDuration)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Height = 0.1875F;
            this._secondLabel7.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Left = 4.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Name = "_secondLabel7";
            this._secondLabel7.Style = "ddo-char-set: 0; text-align: left; font-size: 8.25pt; vertical-align: bottom; ";
            this._secondLabel7.Text = "s";
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Top = 2.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel7)).Width = 0.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Height = 0.1875F;
            this._secondLabel8.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Left = 5.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Name = "_secondLabel8";
            this._secondLabel8.Style = "ddo-char-set: 0; text-align: left; font-size: 8.25pt; vertical-align: bottom; ";
            this._secondLabel8.Text = "s";
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Top = 2.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel8)).Width = 0.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Height = 0.1875F;
            this._secondLabel9.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Left = 6.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Name = "_secondLabel9";
            this._secondLabel9.Style = "ddo-char-set: 0; text-align: left; font-size: 8.25pt; vertical-align: bottom; ";
            this._secondLabel9.Text = "s";
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Top = 2.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel9)).Width = 0.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Height = 0.1875F;
            this._plmsDuringWakeLabel.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Left = 0.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Name = "_plmsDuringWakeLabel";
            this._plmsDuringWakeLabel.Style = "";
            this._plmsDuringWakeLabel.Text = "PLMs during Wake";
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Top = 2.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmsDuringWakeLabel)).Width = 2.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmDuringWakeCount.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Left = 2.4375F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Name = "_plmDuringWakeCount";
            this._plmDuringWakeCount.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmDuringWakeCount.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Top = 2.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeCount)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmDuringWakeIndex.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Left = 3.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Name = "_plmDuringWakeIndex";
            this._plmDuringWakeIndex.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmDuringWakeIndex.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Top = 2.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeIndex)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmDuringWakeAveDuration.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Left = 3.8125F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Name = "_plmDuringWakeAveDuration";
            this._plmDuringWakeAveDuration.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmDuringWakeAveDuration.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Top = 2.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeAveDuration)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmDuringWakeMinDuration.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Left = 4.6875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Name = "_plmDuringWakeMinDuration";
            this._plmDuringWakeMinDuration.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmDuringWakeMinDuration.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Top = 2.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMinDuration)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._plmDuringWakeMaxDuration.CanGrow = false;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Height = 0.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Left = 5.5625F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Name = "_plmDuringWakeMaxDuration";
            this._plmDuringWakeMaxDuration.Style = "text-align: right; background-color: WhiteSmoke; ";
            this._plmDuringWakeMaxDuration.Text = null;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Top = 2.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._plmDuringWakeMaxDuration)).Width = 0.5F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Height = 0.1875F;
            this._secondLabel10.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Left = 4.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Name = "_secondLabel10";
            this._secondLabel10.Style = "ddo-char-set: 0; text-align: left; font-size: 8.25pt; vertical-align: bottom; ";
            this._secondLabel10.Text = "s";
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Top = 2.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel10)).Width = 0.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Height = 0.1875F;
            this._secondLabel11.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Left = 5.1875F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Name = "_secondLabel11";
            this._secondLabel11.Style = "ddo-char-set: 0; text-align: left; font-size: 8.25pt; vertical-align: bottom; ";
            this._secondLabel11.Text = "s";
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Top = 2.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel11)).Width = 0.3125F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Border.LeftColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Border.RightColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Border.TopColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Height = 0.1875F;
            this._secondLabel12.HyperLink = null;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Left = 6.0625F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Name = "_secondLabel12";
            this._secondLabel12.Style = "ddo-char-set: 0; text-align: left; font-size: 8.25pt; vertical-align: bottom; ";
            this._secondLabel12.Text = "s";
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Top = 2.25F;
            ((DataDynamics.ActiveReports.ARControl)(this._secondLabel12)).Width = 0.3125F;
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._plmCountTotal,
            this._plmCountSupine,
            this._lmCountLabel2,
            this._headingLabel2,
            this._lmCountLabel1,
            this._lmIndexLabel1,
            this._supineTimeTextBox,
            this._nonsupineTimeTextBox,
            this.picture1,
            this._headingLabel1,
            this.picture2,
            this._lmCountSupine,
            this._lmIndexSupine,
            this._lmWithArousalLabel1,
            this._uprightTimeTextBox,
            this._lmWithArousalSupine,
            this._totalLabel2,
            this._supineLabel2,
            this.line1,
            this._plmIndexTotal,
            this._plmIndexSupine,
            this._lmIndexLabel2,
            this._plmWithArousalTotal,
            this._lmWithArousalLabel2,
            this._plmWithArousalSupine,
            this._totalLabel1,
            this._supineLabel1,
            this.picture3,
            this._headingLabel3,
            this._limbMovementsLabel,
            this._lmDuringPLMLabel,
            this._plmSequencesLabel,
            this._countLabel,
            this._indexLabel,
            this._averageDurationLabel,
            this._minimumDurationLabel,
            this._maximumDurationLabel,
            this._lmCountTotal,
            this._lmIndexTotal,
            this._lmWithArousalTotal,
            this._lmCount,
            this._plmCount,
            this._plmSequenceCount,
            this._lmIndex,
            this._plmIndex,
            this._plmSequenceIndex,
            this._lmAverageDuration,
            this._plmAverageDuration,
            this._plmSequenceAverageDuration,
            this._lmMinimumDuration,
            this._plmMinimumDuration,
            this._plmSequenceMinimumDuration,
            this._lmMaximumDuration,
            this._plmMaximumDuration,
            this._plmSequenceMaximumDuration,
            this.line2,
            this.headingUnderline,
            this._secondLabel1,
            this._secondLabel4,
            this._minuteLabel1,
            this._secondLabel2,
            this._secondLabel5,
            this._minuteLabel2,
            this._minuteLabel3,
            this._secondLabel6,
            this._secondLabel3,
            this._lmDuringWakeLabel1,
            this.textBox3,
            this._lmDuringWakeSupine,
            this._lmDuringWakeTotal,
            this._excludedBySDBLabel1,
            this.textBox6,
            this._lmExcludedByAHSupine,
            this._lmExcludedByAHTotal,
            this._lmDuringWakeLabel2,
            this._plmDuringWakeTotal,
            this._plmDuringWakeSupine,
            this._excludedBySDBLabel2,
            this._plmExcludedByAHTotal,
            this._plmExcludedByAHSupine,
            this._plmsWithArousalLAbel,
            this._plmWithArousalCount,
            this._plmWithArousalIndex,
            this._plmWithArousalAveDuration,
            this._plmWithArousalMinDuration,
            this._plmWithArousalMaxDuration,
            this._secondLabel7,
            this._secondLabel8,
            this._secondLabel9,
            this._plmsDuringWakeLabel,
            this._plmDuringWakeCount,
            this._plmDuringWakeIndex,
            this._plmDuringWakeAveDuration,
            this._plmDuringWakeMinDuration,
            this._plmDuringWakeMaxDuration,
            this._secondLabel10,
            this._secondLabel11,
            this._secondLabel12,
            this._plmsWithPulse5Label,
            this._plmWithPulse5Count,
            this._plmWithPulse5Index,
            this._plmWithPulse5AveDuration,
            this._plmWithPulse5MinDuration,
            this._plmWithPulse5MaxDuration,
            this._secondLabel13,
            this._secondLabel14,
            this._secondLabel15,
            this._plmsWithPulse10Label,
            this._plmWithPulse10Count,
            this._plmWithPulse10Index,
            this._plmWithPulse10AveDuration,
            this._plmWithPulse10MinDuration,
            this._plmWithPulse10MaxDuration,
            this._secondLabel16,
            this._secondLabel17,
            this._secondLabel18,
            this._plmsExcludedByAHLabel,
            this._plmExcludedByAHCount,
            this._plmExcludedByAHIndex,
            this._plmExcludedByAHAveDuration,
            this._plmExcludedByAHMinDuration,
            this._plmExcludedByAHMaxDuration,
            this._secondLabel19,
            this._secondLabel20,
            this._secondLabel21});
            this.detail.Height = 3.260417F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.detail_Format);
            ((DataDynamics.ActiveReports.ARControl)(this.picture1)).Border.BottomColor = System.Drawing.Color.Black;
            ((DataDynamics.ActiveReports.ARControl)(this.picture1)).Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
        }
    }
}
