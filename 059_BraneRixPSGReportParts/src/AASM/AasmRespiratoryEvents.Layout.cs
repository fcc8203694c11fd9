/*
 * Lays out a one-section report table of respiratory event counts and indexes in All, Supine, Non
 * Supine, REM and Non REM columns, plus oxygen saturation figures.
 */
using System;
using System.Collections.Generic;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using Lorvitor.ComponentModel;

using Lorvitor.ApplicationModel;

using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;

namespace BraneRix.PSGReportParts.AASM
{
    public partial class AasmRespiratoryEvents : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        /// <summary>
        /// Every value label starts as "-", and the detail section's Format event is wired to
        /// OnFormat.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AasmRespiratoryEvents));
            this.detail = new DataDynamics.ActiveReports.Detail();
            this._hCount = new DataDynamics.ActiveReports.Label();
            this._hIndex = new DataDynamics.ActiveReports.Label();
            this.textBox3 = new DataDynamics.ActiveReports.TextBox();
            this._oaCount = new DataDynamics.ActiveReports.Label();
            this._oaIndex = new DataDynamics.ActiveReports.Label();
            this._ohCount = new DataDynamics.ActiveReports.Label();
            this._ohIndex = new DataDynamics.ActiveReports.Label();
            this.textBox5 = new DataDynamics.ActiveReports.TextBox();
            this._maCount = new DataDynamics.ActiveReports.Label();
            this._maIndex = new DataDynamics.ActiveReports.Label();
            this.textBox10 = new DataDynamics.ActiveReports.TextBox();
            this.textBox2 = new DataDynamics.ActiveReports.TextBox();
            this.textBox4 = new DataDynamics.ActiveReports.TextBox();
            this.textBox7 = new DataDynamics.ActiveReports.TextBox();
            this._caCount = new DataDynamics.ActiveReports.Label();
            this._caIndex = new DataDynamics.ActiveReports.Label();
            this._chCount = new DataDynamics.ActiveReports.Label();
            this._chIndex = new DataDynamics.ActiveReports.Label();
            this.textBox8 = new DataDynamics.ActiveReports.TextBox();
            this.textBox9 = new DataDynamics.ActiveReports.TextBox();
            this._ahCount = new DataDynamics.ActiveReports.Label();
            this._ahIndex = new DataDynamics.ActiveReports.Label();
            this._oahCount = new DataDynamics.ActiveReports.Label();
            this._oahIndex = new DataDynamics.ActiveReports.Label();
            this._cahCount = new DataDynamics.ActiveReports.Label();
            this._cahIndex = new DataDynamics.ActiveReports.Label();
            this.textBox12 = new DataDynamics.ActiveReports.TextBox();
            this._reraCount = new DataDynamics.ActiveReports.Label();
            this._reraIndex = new DataDynamics.ActiveReports.Label();
            this.textBox13 = new DataDynamics.ActiveReports.TextBox();
            this._rdCount = new DataDynamics.ActiveReports.Label();
            this._rdIndex = new DataDynamics.ActiveReports.Label();
            this.textBox14 = new DataDynamics.ActiveReports.TextBox();
            this._odCount = new DataDynamics.ActiveReports.Label();
            this._odIndex = new DataDynamics.ActiveReports.Label();
            this.textBox15 = new DataDynamics.ActiveReports.TextBox();
            this._meanOxygenSaturation = new DataDynamics.ActiveReports.Label();
            this.textBox16 = new DataDynamics.ActiveReports.TextBox();
            this._minOxygenSaturation = new DataDynamics.ActiveReports.Label();
            this.textBox1 = new DataDynamics.ActiveReports.TextBox();
            this._aCount = new DataDynamics.ActiveReports.Label();
            this._aIndex = new DataDynamics.ActiveReports.Label();
            this.textBox6 = new DataDynamics.ActiveReports.TextBox();
            this._ahCountSup = new DataDynamics.ActiveReports.Label();
            this._ahIndexSup = new DataDynamics.ActiveReports.Label();
            this._ahCountRem = new DataDynamics.ActiveReports.Label();
            this._ahIndexRem = new DataDynamics.ActiveReports.Label();
            this._aCountSup = new DataDynamics.ActiveReports.Label();
            this._aIndexSup = new DataDynamics.ActiveReports.Label();
            this._aCountRem = new DataDynamics.ActiveReports.Label();
            this._aIndexRem = new DataDynamics.ActiveReports.Label();
            this._oaCountSup = new DataDynamics.ActiveReports.Label();
            this._oaIndexSup = new DataDynamics.ActiveReports.Label();
            this._oaCountRem = new DataDynamics.ActiveReports.Label();
            this._oaIndexRem = new DataDynamics.ActiveReports.Label();
            this._maCountSup = new DataDynamics.ActiveReports.Label();
            this._maIndexSup = new DataDynamics.ActiveReports.Label();
            this._maCountRem = new DataDynamics.ActiveReports.Label();
            this._maIndexRem = new DataDynamics.ActiveReports.Label();
            this._caCountSup = new DataDynamics.ActiveReports.Label();
            this._caIndexSup = new DataDynamics.ActiveReports.Label();
            this._caCountRem = new DataDynamics.ActiveReports.Label();
            this._caIndexRem = new DataDynamics.ActiveReports.Label();
            this._hCountSup = new DataDynamics.ActiveReports.Label();
            this._hIndexSup = new DataDynamics.ActiveReports.Label();
            this._hCountRem = new DataDynamics.ActiveReports.Label();
            this._hIndexRem = new DataDynamics.ActiveReports.Label();
            this._ohCountSup = new DataDynamics.ActiveReports.Label();
            this._ohIndexSup = new DataDynamics.ActiveReports.Label();
            this._ohCountRem = new DataDynamics.ActiveReports.Label();
            this._ohIndexRem = new DataDynamics.ActiveReports.Label();
            this._chCountSup = new DataDynamics.ActiveReports.Label();
            this._chIndexSup = new DataDynamics.ActiveReports.Label();
            this._chCountRem = new DataDynamics.ActiveReports.Label();
            this._chIndexRem = new DataDynamics.ActiveReports.Label();
            this._oahCountSup = new DataDynamics.ActiveReports.Label();
            this._oahIndexSup = new DataDynamics.ActiveReports.Label();
            this._oahCountRem = new DataDynamics.ActiveReports.Label();
            this._oahIndexRem = new DataDynamics.ActiveReports.Label();
            this._cahCountSup = new DataDynamics.ActiveReports.Label();
            this._cahIndexSup = new DataDynamics.ActiveReports.Label();
            this._cahCountRem = new DataDynamics.ActiveReports.Label();
            this._cahIndexRem = new DataDynamics.ActiveReports.Label();
            this._reraCountSup = new DataDynamics.ActiveReports.Label();
            this._reraIndexSup = new DataDynamics.ActiveReports.Label();
            this._reraCountRem = new DataDynamics.ActiveReports.Label();
            this._reraIndexRem = new DataDynamics.ActiveReports.Label();
            this._rdCountSup = new DataDynamics.ActiveReports.Label();
            this._rdIndexSup = new DataDynamics.ActiveReports.Label();
            this._rdCountRem = new DataDynamics.ActiveReports.Label();
            this._rdIndexRem = new DataDynamics.ActiveReports.Label();
            this._odCountSup = new DataDynamics.ActiveReports.Label();
            this._odIndexSup = new DataDynamics.ActiveReports.Label();
            this._odCountRem = new DataDynamics.ActiveReports.Label();
            this._odIndexRem = new DataDynamics.ActiveReports.Label();
            this.label5 = new DataDynamics.ActiveReports.Label();
            this.label6 = new DataDynamics.ActiveReports.Label();
            this.label12 = new DataDynamics.ActiveReports.Label();
            this.label21 = new DataDynamics.ActiveReports.Label();
            this.label1 = new DataDynamics.ActiveReports.Label();
            this._ahCountNSup = new DataDynamics.ActiveReports.Label();
            this._ahIndexNSup = new DataDynamics.ActiveReports.Label();
            this._aCountNSup = new DataDynamics.ActiveReports.Label();
            this._aIndexNSup = new DataDynamics.ActiveReports.Label();
            this._oaCountNSup = new DataDynamics.ActiveReports.Label();
            this._oaIndexNSup = new DataDynamics.ActiveReports.Label();
            this._maCountNSup = new DataDynamics.ActiveReports.Label();
            this._maIndexNSup = new DataDynamics.ActiveReports.Label();
            this._caCountNSup = new DataDynamics.ActiveReports.Label();
            this._caIndexNSup = new DataDynamics.ActiveReports.Label();
            this._hCountNSup = new DataDynamics.ActiveReports.Label();
            this._hIndexNSup = new DataDynamics.ActiveReports.Label();
            this._ohCountNSup = new DataDynamics.ActiveReports.Label();
            this._chIndexNSup = new DataDynamics.ActiveReports.Label();
            this._chCountNSup = new DataDynamics.ActiveReports.Label();
            this._ohIndexNSup = new DataDynamics.ActiveReports.Label();
            this._oahCountNSup = new DataDynamics.ActiveReports.Label();
            this._cahCountNSup = new DataDynamics.ActiveReports.Label();
            this._reraCountNSup = new DataDynamics.ActiveReports.Label();
            this._rdCountNSup = new DataDynamics.ActiveReports.Label();
            this._odCountNSup = new DataDynamics.ActiveReports.Label();
            this._oahIndexNSup = new DataDynamics.ActiveReports.Label();
            this._cahIndexNSup = new DataDynamics.ActiveReports.Label();
            this._reraIndexNSup = new DataDynamics.ActiveReports.Label();
            this._rdIndexNSup = new DataDynamics.ActiveReports.Label();
            this._odIndexNSup = new DataDynamics.ActiveReports.Label();
            this._ahCountNRem = new DataDynamics.ActiveReports.Label();
            this._ahIndexNRem = new DataDynamics.ActiveReports.Label();
            this._aCountNRem = new DataDynamics.ActiveReports.Label();
            this._aIndexNRem = new DataDynamics.ActiveReports.Label();
            this._oaCountNRem = new DataDynamics.ActiveReports.Label();
            this._oaIndexNRem = new DataDynamics.ActiveReports.Label();
            this._maCountNRem = new DataDynamics.ActiveReports.Label();
            this._maIndexNRem = new DataDynamics.ActiveReports.Label();
            this._caCountNRem = new DataDynamics.ActiveReports.Label();
            this._caIndexNRem = new DataDynamics.ActiveReports.Label();
            this._hCountNRem = new DataDynamics.ActiveReports.Label();
            this._hIndexNRem = new DataDynamics.ActiveReports.Label();
            this._ohCountNRem = new DataDynamics.ActiveReports.Label();
            this._ohIndexNRem = new DataDynamics.ActiveReports.Label();
            this._chCountNRem = new DataDynamics.ActiveReports.Label();
            this._chIndexNRem = new DataDynamics.ActiveReports.Label();
            this._oahCountNRem = new DataDynamics.ActiveReports.Label();
            this._oahIndexNRem = new DataDynamics.ActiveReports.Label();
            this._cahCountNRem = new DataDynamics.ActiveReports.Label();
            this._cahIndexNRem = new DataDynamics.ActiveReports.Label();
            this._reraCountNRem = new DataDynamics.ActiveReports.Label();
            this._reraIndexNRem = new DataDynamics.ActiveReports.Label();
            this._rdCountNRem = new DataDynamics.ActiveReports.Label();
            this._rdIndexNRem = new DataDynamics.ActiveReports.Label();
            this._odCountNRem = new DataDynamics.ActiveReports.Label();
            this._odIndexNRem = new DataDynamics.ActiveReports.Label();
            this.line1 = new DataDynamics.ActiveReports.Line();
            this.line3 = new DataDynamics.ActiveReports.Line();
            this.line6 = new DataDynamics.ActiveReports.Line();
            this.line9 = new DataDynamics.ActiveReports.Line();
            this.line10 = new DataDynamics.ActiveReports.Line();
            this.line2 = new DataDynamics.ActiveReports.Line();
            this.line5 = new DataDynamics.ActiveReports.Line();
            this.line4 = new DataDynamics.ActiveReports.Line();
            this.textBox18 = new DataDynamics.ActiveReports.TextBox();
            this.label2 = new DataDynamics.ActiveReports.Label();
            this.label3 = new DataDynamics.ActiveReports.Label();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this.label7 = new DataDynamics.ActiveReports.Label();
            this.label8 = new DataDynamics.ActiveReports.Label();
            this.label9 = new DataDynamics.ActiveReports.Label();
            this.line7 = new DataDynamics.ActiveReports.Line();
            this.line8 = new DataDynamics.ActiveReports.Line();
            this.line11 = new DataDynamics.ActiveReports.Line();
            this.line12 = new DataDynamics.ActiveReports.Line();
            this.line13 = new DataDynamics.ActiveReports.Line();
            this.line14 = new DataDynamics.ActiveReports.Line();
            this.line15 = new DataDynamics.ActiveReports.Line();
            this.line16 = new DataDynamics.ActiveReports.Line();
            this._d95Count = new DataDynamics.ActiveReports.Label();
            this._d95Index = new DataDynamics.ActiveReports.Label();
            this._d90Count = new DataDynamics.ActiveReports.Label();
            this._d90Index = new DataDynamics.ActiveReports.Label();
            this._d85Count = new DataDynamics.ActiveReports.Label();
            this._d85Index = new DataDynamics.ActiveReports.Label();
            this._d80Count = new DataDynamics.ActiveReports.Label();
            this._d80Index = new DataDynamics.ActiveReports.Label();
            this._dLt80Count = new DataDynamics.ActiveReports.Label();
            this._dLt80Index = new DataDynamics.ActiveReports.Label();
            ((System.ComponentModel.ISupportInitialize)(this._hCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._caCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._caIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._meanOxygenSaturation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._minOxygenSaturation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._caCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._caIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._caCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._caIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._caCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._caIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odCountNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odIndexNSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._caCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._caIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odCountNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odIndexNRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._d95Count)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._d95Index)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._d90Count)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._d90Index)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._d85Count)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._d85Index)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._d80Count)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._d80Index)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dLt80Count)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dLt80Index)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._hCount,
            this._hIndex,
            this.textBox3,
            this._oaCount,
            this._oaIndex,
            this._ohCount,
            this._ohIndex,
            this.textBox5,
            this._maCount,
            this._maIndex,
            this.textBox10,
            this.textBox2,
            this.textBox4,
            this.textBox7,
            this._caCount,
            this._caIndex,
            this._chCount,
            this._chIndex,
            this.textBox8,
            this.textBox9,
            this._ahCount,
            this._ahIndex,
            this._oahCount,
            this._oahIndex,
            this._cahCount,
            this._cahIndex,
            this.textBox12,
            this._reraCount,
            this._reraIndex,
            this.textBox13,
            this._rdCount,
            this._rdIndex,
            this.textBox14,
            this._odCount,
            this._odIndex,
            this.textBox15,
            this._meanOxygenSaturation,
            this.textBox16,
            this._minOxygenSaturation,
            this.textBox1,
            this._aCount,
            this._aIndex,
            this.textBox6,
            this._ahCountSup,
            this._ahIndexSup,
            this._ahCountRem,
            this._ahIndexRem,
            this._aCountSup,
            this._aIndexSup,
            this._aCountRem,
            this._aIndexRem,
            this._oaCountSup,
            this._oaIndexSup,
            this._oaCountRem,
            this._oaIndexRem,
            this._maCountSup,
            this._maIndexSup,
            this._maCountRem,
            this._maIndexRem,
            this._caCountSup,
            this._caIndexSup,
            this._caCountRem,
            this._caIndexRem,
            this._hCountSup,
            this._hIndexSup,
            this._hCountRem,
            this._hIndexRem,
            this._ohCountSup,
            this._ohIndexSup,
            this._ohCountRem,
            this._ohIndexRem,
            this._chCountSup,
            this._chIndexSup,
            this._chCountRem,
            this._chIndexRem,
            this._oahCountSup,
            this._oahIndexSup,
            this._oahCountRem,
            this._oahIndexRem,
            this._cahCountSup,
            this._cahIndexSup,
            this._cahCountRem,
            this._cahIndexRem,
            this._reraCountSup,
            this._reraIndexSup,
            this._reraCountRem,
            this._reraIndexRem,
            this._rdCountSup,
            this._rdIndexSup,
            this._rdCountRem,
            this._rdIndexRem,
            this._odCountSup,
            this._odIndexSup,
            this._odCountRem,
            this._odIndexRem,
            this.label5,
            this.label6,
            this.label12,
            this.label21,
            this.label1,
            this._ahCountNSup,
            this._ahIndexNSup,
            this._aCountNSup,
            this._aIndexNSup,
            this._oaCountNSup,
            this._oaIndexNSup,
            this._maCountNSup,
            this._maIndexNSup,
            this._caCountNSup,
            this._caIndexNSup,
            this._hCountNSup,
            this._hIndexNSup,
            this._ohCountNSup,
            this._chIndexNSup,
            this._chCountNSup,
            this._ohIndexNSup,
            this._oahCountNSup,
            this._cahCountNSup,
            this._reraCountNSup,
            this._rdCountNSup,
            this._odCountNSup,
            this._oahIndexNSup,
            this._cahIndexNSup,
            this._reraIndexNSup,
            this._rdIndexNSup,
            this._odIndexNSup,
            this._ahCountNRem,
            this._ahIndexNRem,
            this._aCountNRem,
            this._aIndexNRem,
            this._oaCountNRem,
            this._oaIndexNRem,
            this._maCountNRem,
            this._maIndexNRem,
            this._caCountNRem,
            this._caIndexNRem,
            this._hCountNRem,
            this._hIndexNRem,
            this._ohCountNRem,
            this._ohIndexNRem,
            this._chCountNRem,
            this._chIndexNRem,
            this._oahCountNRem,
            this._oahIndexNRem,
            this._cahCountNRem,
            this._cahIndexNRem,
            this._reraCountNRem,
            this._reraIndexNRem,
            this._rdCountNRem,
            this._rdIndexNRem,
            this._odCountNRem,
            this._odIndexNRem,
            this.line1,
            this.line3,
            this.line6,
            this.line9,
            this.line10,
            this.line2,
            this.line5,
            this.line4,
            this.textBox18,
            this.label2,
            this.label3,
            this.label4,
            this.label7,
            this.label8,
            this.label9,
            this.line7,
            this._d95Count,
            this._d95Index,
            this._d90Count,
            this._d90Index,
            this._d85Count,
            this._d85Index,
            this._d80Count,
            this._d80Index,
            this._dLt80Count,
            this._dLt80Index,
            this.line16,
            this.line8,
            this.line11,
            this.line12,
            this.line13,
            this.line14,
            this.line15});
            this.detail.Height = 5.113501F;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.OnFormat);
            // 
            // _hCount
            // 
            this._hCount.Height = 0.2005F;
            this._hCount.HyperLink = null;
            this._hCount.Left = 2.048F;
            this._hCount.MultiLine = false;
            this._hCount.Name = "_hCount";
            this._hCount.Style = "text-align: center; white-space: nowrap";
            this._hCount.Text = "-";
            this._hCount.Top = 1.449F;
            this._hCount.Width = 0.3999972F;
            // 
            // _hIndex
            // 
            this._hIndex.Height = 0.2005F;
            this._hIndex.HyperLink = null;
            this._hIndex.Left = 2.448F;
            this._hIndex.MultiLine = false;
            this._hIndex.Name = "_hIndex";
            this._hIndex.Style = "text-align: center; white-space: nowrap";
            this._hIndex.Text = "-";
            this._hIndex.Top = 1.449F;
            this._hIndex.Width = 0.5999998F;
            // 
            // textBox3
            // 
            this.textBox3.Height = 0.197F;
            this.textBox3.Left = 0.194F;
            this.textBox3.Name = "textBox3";
            this.textBox3.Text = "Obstructive Apnea (OA):";
            this.textBox3.Top = 0.85F;
            this.textBox3.Width = 1.854F;
            // 
            // _oaCount
            // 
            this._oaCount.Height = 0.2005F;
            this._oaCount.HyperLink = null;
            this._oaCount.Left = 2.048F;
            this._oaCount.MultiLine = false;
            this._oaCount.Name = "_oaCount";
            this._oaCount.Style = "text-align: center; white-space: nowrap";
            this._oaCount.Text = "-";
            this._oaCount.Top = 0.8520001F;
            this._oaCount.Width = 0.4F;
            // 
            // _oaIndex
            // 
            this._oaIndex.Height = 0.2010001F;
            this._oaIndex.HyperLink = null;
            this._oaIndex.Left = 2.448F;
            this._oaIndex.MultiLine = false;
            this._oaIndex.Name = "_oaIndex";
            this._oaIndex.Style = "text-align: center; white-space: nowrap";
            this._oaIndex.Text = "-";
            this._oaIndex.Top = 0.859F;
            this._oaIndex.Width = 0.5999998F;
            // 
            // _ohCount
            // 
            this._ohCount.Height = 0.2005F;
            this._ohCount.HyperLink = null;
            this._ohCount.Left = 2.048F;
            this._ohCount.MultiLine = false;
            this._ohCount.Name = "_ohCount";
            this._ohCount.Style = "text-align: center; white-space: nowrap";
            this._ohCount.Text = "-";
            this._ohCount.Top = 1.649F;
            this._ohCount.Width = 0.4F;
            // 
            // _ohIndex
            // 
            this._ohIndex.Height = 0.2005F;
            this._ohIndex.HyperLink = null;
            this._ohIndex.Left = 2.448F;
            this._ohIndex.MultiLine = false;
            this._ohIndex.Name = "_ohIndex";
            this._ohIndex.Style = "text-align: center; white-space: nowrap";
            this._ohIndex.Text = "-";
            this._ohIndex.Top = 1.648F;
            this._ohIndex.Width = 0.5999998F;
            // 
            // textBox5
            // 
            this.textBox5.Height = 0.195F;
            this.textBox5.Left = 0.194F;
            this.textBox5.Name = "textBox5";
            this.textBox5.Text = "Mixed Apnea (MA):";
            this.textBox5.Top = 1.051F;
            this.textBox5.Width = 1.854F;
            // 
            // _maCount
            // 
            this._maCount.Height = 0.2005F;
            this._maCount.HyperLink = null;
            this._maCount.Left = 2.048F;
            this._maCount.MultiLine = false;
            this._maCount.Name = "_maCount";
            this._maCount.Style = "text-align: center; white-space: nowrap";
            this._maCount.Text = "-";
            this._maCount.Top = 1.051F;
            this._maCount.Width = 0.4F;
            // 
            // _maIndex
            // 
            this._maIndex.Height = 0.1995001F;
            this._maIndex.HyperLink = null;
            this._maIndex.Left = 2.448F;
            this._maIndex.MultiLine = false;
            this._maIndex.Name = "_maIndex";
            this._maIndex.Style = "text-align: center; white-space: nowrap";
            this._maIndex.Text = "-";
            this._maIndex.Top = 1.052F;
            this._maIndex.Width = 0.5999999F;
            // 
            // textBox10
            // 
            this.textBox10.Height = 0.2009999F;
            this.textBox10.Left = 0.194F;
            this.textBox10.Name = "textBox10";
            this.textBox10.Text = "Central Apnea (CA):";
            this.textBox10.Top = 1.246F;
            this.textBox10.Width = 1.854F;
            // 
            // textBox2
            // 
            this.textBox2.Height = 0.2F;
            this.textBox2.Left = 0.059F;
            this.textBox2.Name = "textBox2";
            this.textBox2.Text = "Hypopnea (H):";
            this.textBox2.Top = 1.447F;
            this.textBox2.Width = 1.989F;
            // 
            // textBox4
            // 
            this.textBox4.Height = 0.201F;
            this.textBox4.Left = 0.194F;
            this.textBox4.Name = "textBox4";
            this.textBox4.Text = "Obstructive Hypopnea (OH):";
            this.textBox4.Top = 1.649F;
            this.textBox4.Width = 1.854F;
            // 
            // textBox7
            // 
            this.textBox7.Height = 0.1999999F;
            this.textBox7.Left = 0.194F;
            this.textBox7.Name = "textBox7";
            this.textBox7.Text = "Central Hypopnea (CH):";
            this.textBox7.Top = 1.839F;
            this.textBox7.Width = 1.854F;
            // 
            // _caCount
            // 
            this._caCount.Height = 0.2005F;
            this._caCount.HyperLink = null;
            this._caCount.Left = 2.048F;
            this._caCount.MultiLine = false;
            this._caCount.Name = "_caCount";
            this._caCount.Style = "text-align: center; white-space: nowrap";
            this._caCount.Text = "-";
            this._caCount.Top = 1.249F;
            this._caCount.Width = 0.4F;
            // 
            // _caIndex
            // 
            this._caIndex.Height = 0.2005F;
            this._caIndex.HyperLink = null;
            this._caIndex.Left = 2.448F;
            this._caIndex.MultiLine = false;
            this._caIndex.Name = "_caIndex";
            this._caIndex.Style = "text-align: center; white-space: nowrap";
            this._caIndex.Text = "-";
            this._caIndex.Top = 1.251F;
            this._caIndex.Width = 0.5999998F;
            // 
            // _chCount
            // 
            this._chCount.Height = 0.2005F;
            this._chCount.HyperLink = null;
            this._chCount.Left = 2.048F;
            this._chCount.MultiLine = false;
            this._chCount.Name = "_chCount";
            this._chCount.Style = "text-align: center; white-space: nowrap";
            this._chCount.Text = "-";
            this._chCount.Top = 1.841F;
            this._chCount.Width = 0.4F;
            // 
            // _chIndex
            // 
            this._chIndex.Height = 0.2000002F;
            this._chIndex.HyperLink = null;
            this._chIndex.Left = 2.448F;
            this._chIndex.MultiLine = false;
            this._chIndex.Name = "_chIndex";
            this._chIndex.Style = "text-align: center; white-space: nowrap";
            this._chIndex.Text = "-";
            this._chIndex.Top = 1.841F;
            this._chIndex.Width = 0.5999999F;
            // 
            // textBox8
            // 
            this.textBox8.Height = 0.2F;
            this.textBox8.Left = 0.0590001F;
            this.textBox8.Name = "textBox8";
            this.textBox8.Text = "Apnea + Hypopnea:";
            this.textBox8.Top = 0.461F;
            this.textBox8.Width = 1.989F;
            // 
            // textBox9
            // 
            this.textBox9.Height = 0.3719999F;
            this.textBox9.Left = 0.059F;
            this.textBox9.Name = "textBox9";
            this.textBox9.Text = "Obstructive apnea hypopnea (OA + MA + OH):";
            this.textBox9.Top = 2.039F;
            this.textBox9.Width = 1.989F;
            // 
            // _ahCount
            // 
            this._ahCount.Height = 0.201F;
            this._ahCount.HyperLink = null;
            this._ahCount.Left = 2.048F;
            this._ahCount.MultiLine = false;
            this._ahCount.Name = "_ahCount";
            this._ahCount.Style = "text-align: center; white-space: nowrap";
            this._ahCount.Text = "-";
            this._ahCount.Top = 0.461F;
            this._ahCount.Width = 0.4F;
            // 
            // _ahIndex
            // 
            this._ahIndex.Height = 0.201F;
            this._ahIndex.HyperLink = null;
            this._ahIndex.Left = 2.448F;
            this._ahIndex.MultiLine = false;
            this._ahIndex.Name = "_ahIndex";
            this._ahIndex.Style = "text-align: center; white-space: nowrap";
            this._ahIndex.Text = "-";
            this._ahIndex.Top = 0.461F;
            this._ahIndex.Width = 0.6F;
            // 
            // _oahCount
            // 
            this._oahCount.Height = 0.2005F;
            this._oahCount.HyperLink = null;
            this._oahCount.Left = 2.048F;
            this._oahCount.MultiLine = false;
            this._oahCount.Name = "_oahCount";
            this._oahCount.Style = "text-align: center; white-space: nowrap";
            this._oahCount.Text = "-";
            this._oahCount.Top = 2.039F;
            this._oahCount.Width = 0.4F;
            // 
            // _oahIndex
            // 
            this._oahIndex.Height = 0.2005F;
            this._oahIndex.HyperLink = null;
            this._oahIndex.Left = 2.448F;
            this._oahIndex.MultiLine = false;
            this._oahIndex.Name = "_oahIndex";
            this._oahIndex.Style = "text-align: center; white-space: nowrap";
            this._oahIndex.Text = "-";
            this._oahIndex.Top = 2.039F;
            this._oahIndex.Width = 0.5999998F;
            // 
            // _cahCount
            // 
            this._cahCount.Height = 0.2005F;
            this._cahCount.HyperLink = null;
            this._cahCount.Left = 2.048F;
            this._cahCount.MultiLine = false;
            this._cahCount.Name = "_cahCount";
            this._cahCount.Style = "text-align: center; white-space: nowrap";
            this._cahCount.Text = "-";
            this._cahCount.Top = 2.411F;
            this._cahCount.Width = 0.4F;
            // 
            // _cahIndex
            // 
            this._cahIndex.Height = 0.2005F;
            this._cahIndex.HyperLink = null;
            this._cahIndex.Left = 2.448F;
            this._cahIndex.MultiLine = false;
            this._cahIndex.Name = "_cahIndex";
            this._cahIndex.Style = "text-align: center; white-space: nowrap";
            this._cahIndex.Text = "-";
            this._cahIndex.Top = 2.411F;
            this._cahIndex.Width = 0.5999998F;
            // 
            // textBox12
            // 
            this.textBox12.Height = 0.356F;
            this.textBox12.Left = 0.059F;
            this.textBox12.Name = "textBox12";
            this.textBox12.Text = "Respiratory effort-related arousal (RERA):";
            this.textBox12.Top = 2.767F;
            this.textBox12.Width = 1.989F;
            // 
            // _reraCount
            // 
            this._reraCount.Height = 0.2005F;
            this._reraCount.HyperLink = null;
            this._reraCount.Left = 2.048F;
            this._reraCount.MultiLine = false;
            this._reraCount.Name = "_reraCount";
            this._reraCount.Style = "text-align: center; white-space: nowrap";
            this._reraCount.Text = "-";
            this._reraCount.Top = 2.767F;
            this._reraCount.Width = 0.4F;
            // 
            // _reraIndex
            // 
            this._reraIndex.Height = 0.2005F;
            this._reraIndex.HyperLink = null;
            this._reraIndex.Left = 2.448F;
            this._reraIndex.MultiLine = false;
            this._reraIndex.Name = "_reraIndex";
            this._reraIndex.Style = "text-align: center; white-space: nowrap";
            this._reraIndex.Text = "-";
            this._reraIndex.Top = 2.766F;
            this._reraIndex.Width = 0.5999998F;
            // 
            // textBox13
            // 
            this.textBox13.Height = 0.356F;
            this.textBox13.Left = 0.059F;
            this.textBox13.Name = "textBox13";
            this.textBox13.Text = "Respiratory disturbance (A + H + RERA):";
            this.textBox13.Top = 3.133F;
            this.textBox13.Width = 1.989F;
            // 
            // _rdCount
            // 
            this._rdCount.Height = 0.2005F;
            this._rdCount.HyperLink = null;
            this._rdCount.Left = 2.048F;
            this._rdCount.MultiLine = false;
            this._rdCount.Name = "_rdCount";
            this._rdCount.Style = "text-align: center; white-space: nowrap";
            this._rdCount.Text = "-";
            this._rdCount.Top = 3.133F;
            this._rdCount.Width = 0.4F;
            // 
            // _rdIndex
            // 
            this._rdIndex.Height = 0.2005F;
            this._rdIndex.HyperLink = null;
            this._rdIndex.Left = 2.448F;
            this._rdIndex.MultiLine = false;
            this._rdIndex.Name = "_rdIndex";
            this._rdIndex.Style = "text-align: center; white-space: nowrap";
            this._rdIndex.Text = "-";
            this._rdIndex.Top = 3.135F;
            this._rdIndex.Width = 0.5999998F;
            // 
            // textBox14
            // 
            this.textBox14.Height = 0.2F;
            this.textBox14.Left = 0.059F;
            this.textBox14.Name = "textBox14";
            this.textBox14.Text = "Oxygen desaturation (OD):";
            this.textBox14.Top = 3.489F;
            this.textBox14.Width = 1.989F;
            // 
            // _odCount
            // 
            this._odCount.Height = 0.2005F;
            this._odCount.HyperLink = null;
            this._odCount.Left = 2.048F;
            this._odCount.MultiLine = false;
            this._odCount.Name = "_odCount";
            this._odCount.Style = "text-align: center; white-space: nowrap";
            this._odCount.Text = "-";
            this._odCount.Top = 3.49F;
            this._odCount.Width = 0.4F;
            // 
            // _odIndex
            // 
            this._odIndex.Height = 0.2005F;
            this._odIndex.HyperLink = null;
            this._odIndex.Left = 2.448F;
            this._odIndex.MultiLine = false;
            this._odIndex.Name = "_odIndex";
            this._odIndex.Style = "text-align: center; white-space: nowrap";
            this._odIndex.Text = "-";
            this._odIndex.Top = 3.489F;
            this._odIndex.Width = 0.5999998F;
            // 
            // textBox15
            // 
            this.textBox15.Height = 0.2F;
            this.textBox15.Left = 0.059F;
            this.textBox15.Name = "textBox15";
            this.textBox15.Text = "Arterial oxygen saturation, mean value:";
            this.textBox15.Top = 3.85F;
            this.textBox15.Width = 3.389F;
            // 
            // _meanOxygenSaturation
            // 
            this._meanOxygenSaturation.Height = 0.2005F;
            this._meanOxygenSaturation.HyperLink = null;
            this._meanOxygenSaturation.Left = 3.448F;
            this._meanOxygenSaturation.MultiLine = false;
            this._meanOxygenSaturation.Name = "_meanOxygenSaturation";
            this._meanOxygenSaturation.Style = "text-align: center; white-space: nowrap";
            this._meanOxygenSaturation.Text = "-";
            this._meanOxygenSaturation.Top = 3.85F;
            this._meanOxygenSaturation.Width = 0.7F;
            // 
            // textBox16
            // 
            this.textBox16.Height = 0.2F;
            this.textBox16.Left = 0.059F;
            this.textBox16.Name = "textBox16";
            this.textBox16.Text = "Minimum oxygen saturation during sleep :";
            this.textBox16.Top = 4.050002F;
            this.textBox16.Width = 3.389F;
            // 
            // _minOxygenSaturation
            // 
            this._minOxygenSaturation.Height = 0.2005F;
            this._minOxygenSaturation.HyperLink = null;
            this._minOxygenSaturation.Left = 3.448F;
            this._minOxygenSaturation.MultiLine = false;
            this._minOxygenSaturation.Name = "_minOxygenSaturation";
            this._minOxygenSaturation.Style = "text-align: center; white-space: nowrap";
            this._minOxygenSaturation.Text = "-";
            this._minOxygenSaturation.Top = 4.049004F;
            this._minOxygenSaturation.Width = 0.7F;
            // 
            // textBox1
            // 
            this.textBox1.Height = 0.2F;
            this.textBox1.Left = 0.059F;
            this.textBox1.Name = "textBox1";
            this.textBox1.Text = "Apnea (A):";
            this.textBox1.Top = 0.661F;
            this.textBox1.Width = 1.989F;
            // 
            // _aCount
            // 
            this._aCount.Height = 0.2005F;
            this._aCount.HyperLink = null;
            this._aCount.Left = 2.048F;
            this._aCount.MultiLine = false;
            this._aCount.Name = "_aCount";
            this._aCount.Style = "text-align: center; white-space: nowrap";
            this._aCount.Text = "-";
            this._aCount.Top = 0.661F;
            this._aCount.Width = 0.4F;
            // 
            // _aIndex
            // 
            this._aIndex.Height = 0.2005F;
            this._aIndex.HyperLink = null;
            this._aIndex.Left = 2.448F;
            this._aIndex.MultiLine = false;
            this._aIndex.Name = "_aIndex";
            this._aIndex.Style = "text-align: center; white-space: nowrap";
            this._aIndex.Text = "-";
            this._aIndex.Top = 0.659F;
            this._aIndex.Width = 0.5999998F;
            // 
            // textBox6
            // 
            this.textBox6.Height = 0.3559998F;
            this.textBox6.Left = 0.059F;
            this.textBox6.Name = "textBox6";
            this.textBox6.Text = "Central apnea hypopnea (CA + CH):";
            this.textBox6.Top = 2.411F;
            this.textBox6.Width = 1.989F;
            // 
            // _ahCountSup
            // 
            this._ahCountSup.Height = 0.201F;
            this._ahCountSup.HyperLink = null;
            this._ahCountSup.Left = 3.048F;
            this._ahCountSup.MultiLine = false;
            this._ahCountSup.Name = "_ahCountSup";
            this._ahCountSup.Style = "text-align: center; white-space: nowrap";
            this._ahCountSup.Text = "-";
            this._ahCountSup.Top = 0.461F;
            this._ahCountSup.Width = 0.4F;
            // 
            // _ahIndexSup
            // 
            this._ahIndexSup.Height = 0.201F;
            this._ahIndexSup.HyperLink = null;
            this._ahIndexSup.Left = 3.448F;
            this._ahIndexSup.MultiLine = false;
            this._ahIndexSup.Name = "_ahIndexSup";
            this._ahIndexSup.Style = "text-align: center; white-space: nowrap";
            this._ahIndexSup.Text = "-";
            this._ahIndexSup.Top = 0.46F;
            this._ahIndexSup.Width = 0.6F;
            // 
            // _ahCountRem
            // 
            this._ahCountRem.Height = 0.201F;
            this._ahCountRem.HyperLink = null;
            this._ahCountRem.Left = 5.048F;
            this._ahCountRem.MultiLine = false;
            this._ahCountRem.Name = "_ahCountRem";
            this._ahCountRem.Style = "text-align: center; white-space: nowrap";
            this._ahCountRem.Text = "-";
            this._ahCountRem.Top = 0.461F;
            this._ahCountRem.Width = 0.4F;
            // 
            // _ahIndexRem
            // 
            this._ahIndexRem.Height = 0.201F;
            this._ahIndexRem.HyperLink = null;
            this._ahIndexRem.Left = 5.448F;
            this._ahIndexRem.MultiLine = false;
            this._ahIndexRem.Name = "_ahIndexRem";
            this._ahIndexRem.Style = "text-align: center; white-space: nowrap";
            this._ahIndexRem.Text = "-";
            this._ahIndexRem.Top = 0.461F;
            this._ahIndexRem.Width = 0.6F;
            // 
            // _aCountSup
            // 
            this._aCountSup.Height = 0.2005F;
            this._aCountSup.HyperLink = null;
            this._aCountSup.Left = 3.048F;
            this._aCountSup.MultiLine = false;
            this._aCountSup.Name = "_aCountSup";
            this._aCountSup.Style = "text-align: center; white-space: nowrap";
            this._aCountSup.Text = "-";
            this._aCountSup.Top = 0.6530001F;
            this._aCountSup.Width = 0.4F;
            // 
            // _aIndexSup
            // 
            this._aIndexSup.Height = 0.2005F;
            this._aIndexSup.HyperLink = null;
            this._aIndexSup.Left = 3.448F;
            this._aIndexSup.MultiLine = false;
            this._aIndexSup.Name = "_aIndexSup";
            this._aIndexSup.Style = "text-align: center; white-space: nowrap";
            this._aIndexSup.Text = "-";
            this._aIndexSup.Top = 0.6530001F;
            this._aIndexSup.Width = 0.6000001F;
            // 
            // _aCountRem
            // 
            this._aCountRem.Height = 0.2005F;
            this._aCountRem.HyperLink = null;
            this._aCountRem.Left = 5.048F;
            this._aCountRem.MultiLine = false;
            this._aCountRem.Name = "_aCountRem";
            this._aCountRem.Style = "text-align: center; white-space: nowrap";
            this._aCountRem.Text = "-";
            this._aCountRem.Top = 0.652F;
            this._aCountRem.Width = 0.3999996F;
            // 
            // _aIndexRem
            // 
            this._aIndexRem.Height = 0.2005F;
            this._aIndexRem.HyperLink = null;
            this._aIndexRem.Left = 5.448F;
            this._aIndexRem.MultiLine = false;
            this._aIndexRem.Name = "_aIndexRem";
            this._aIndexRem.Style = "text-align: center; white-space: nowrap";
            this._aIndexRem.Text = "-";
            this._aIndexRem.Top = 0.652F;
            this._aIndexRem.Width = 0.6000006F;
            // 
            // _oaCountSup
            // 
            this._oaCountSup.Height = 0.2005F;
            this._oaCountSup.HyperLink = null;
            this._oaCountSup.Left = 3.048F;
            this._oaCountSup.MultiLine = false;
            this._oaCountSup.Name = "_oaCountSup";
            this._oaCountSup.Style = "text-align: center; white-space: nowrap";
            this._oaCountSup.Text = "-";
            this._oaCountSup.Top = 0.8520001F;
            this._oaCountSup.Width = 0.4F;
            // 
            // _oaIndexSup
            // 
            this._oaIndexSup.Height = 0.2005F;
            this._oaIndexSup.HyperLink = null;
            this._oaIndexSup.Left = 3.448F;
            this._oaIndexSup.MultiLine = false;
            this._oaIndexSup.Name = "_oaIndexSup";
            this._oaIndexSup.Style = "text-align: center; white-space: nowrap";
            this._oaIndexSup.Text = "-";
            this._oaIndexSup.Top = 0.8520001F;
            this._oaIndexSup.Width = 0.6000001F;
            // 
            // _oaCountRem
            // 
            this._oaCountRem.Height = 0.2005F;
            this._oaCountRem.HyperLink = null;
            this._oaCountRem.Left = 5.048F;
            this._oaCountRem.MultiLine = false;
            this._oaCountRem.Name = "_oaCountRem";
            this._oaCountRem.Style = "text-align: center; white-space: nowrap";
            this._oaCountRem.Text = "-";
            this._oaCountRem.Top = 0.85F;
            this._oaCountRem.Width = 0.3999996F;
            // 
            // _oaIndexRem
            // 
            this._oaIndexRem.Height = 0.2005F;
            this._oaIndexRem.HyperLink = null;
            this._oaIndexRem.Left = 5.448F;
            this._oaIndexRem.MultiLine = false;
            this._oaIndexRem.Name = "_oaIndexRem";
            this._oaIndexRem.Style = "text-align: center; white-space: nowrap";
            this._oaIndexRem.Text = "-";
            this._oaIndexRem.Top = 0.85F;
            this._oaIndexRem.Width = 0.6000006F;
            // 
            // _maCountSup
            // 
            this._maCountSup.Height = 0.2005F;
            this._maCountSup.HyperLink = null;
            this._maCountSup.Left = 3.048F;
            this._maCountSup.MultiLine = false;
            this._maCountSup.Name = "_maCountSup";
            this._maCountSup.Style = "text-align: center; white-space: nowrap";
            this._maCountSup.Text = "-";
            this._maCountSup.Top = 1.054F;
            this._maCountSup.Width = 0.4F;
            // 
            // _maIndexSup
            // 
            this._maIndexSup.Height = 0.2005F;
            this._maIndexSup.HyperLink = null;
            this._maIndexSup.Left = 3.448F;
            this._maIndexSup.MultiLine = false;
            this._maIndexSup.Name = "_maIndexSup";
            this._maIndexSup.Style = "text-align: center; white-space: nowrap";
            this._maIndexSup.Text = "-";
            this._maIndexSup.Top = 1.052F;
            this._maIndexSup.Width = 0.6000001F;
            // 
            // _maCountRem
            // 
            this._maCountRem.Height = 0.2005F;
            this._maCountRem.HyperLink = null;
            this._maCountRem.Left = 5.048F;
            this._maCountRem.MultiLine = false;
            this._maCountRem.Name = "_maCountRem";
            this._maCountRem.Style = "text-align: center; white-space: nowrap";
            this._maCountRem.Text = "-";
            this._maCountRem.Top = 1.048F;
            this._maCountRem.Width = 0.3999996F;
            // 
            // _maIndexRem
            // 
            this._maIndexRem.Height = 0.2005F;
            this._maIndexRem.HyperLink = null;
            this._maIndexRem.Left = 5.448F;
            this._maIndexRem.MultiLine = false;
            this._maIndexRem.Name = "_maIndexRem";
            this._maIndexRem.Style = "text-align: center; white-space: nowrap";
            this._maIndexRem.Text = "-";
            this._maIndexRem.Top = 1.048F;
            this._maIndexRem.Width = 0.6000006F;
            // 
            // _caCountSup
            // 
            this._caCountSup.Height = 0.2005F;
            this._caCountSup.HyperLink = null;
            this._caCountSup.Left = 3.048F;
            this._caCountSup.MultiLine = false;
            this._caCountSup.Name = "_caCountSup";
            this._caCountSup.Style = "text-align: center; white-space: nowrap";
            this._caCountSup.Text = "-";
            this._caCountSup.Top = 1.249F;
            this._caCountSup.Width = 0.4F;
            // 
            // _caIndexSup
            // 
            this._caIndexSup.Height = 0.2005F;
            this._caIndexSup.HyperLink = null;
            this._caIndexSup.Left = 3.448F;
            this._caIndexSup.MultiLine = false;
            this._caIndexSup.Name = "_caIndexSup";
            this._caIndexSup.Style = "text-align: center; white-space: nowrap";
            this._caIndexSup.Text = "-";
            this._caIndexSup.Top = 1.252F;
            this._caIndexSup.Width = 0.6000001F;
            // 
            // _caCountRem
            // 
            this._caCountRem.Height = 0.2005F;
            this._caCountRem.HyperLink = null;
            this._caCountRem.Left = 5.048F;
            this._caCountRem.MultiLine = false;
            this._caCountRem.Name = "_caCountRem";
            this._caCountRem.Style = "text-align: center; white-space: nowrap";
            this._caCountRem.Text = "-";
            this._caCountRem.Top = 1.247F;
            this._caCountRem.Width = 0.3999996F;
            // 
            // _caIndexRem
            // 
            this._caIndexRem.Height = 0.2005F;
            this._caIndexRem.HyperLink = null;
            this._caIndexRem.Left = 5.448F;
            this._caIndexRem.MultiLine = false;
            this._caIndexRem.Name = "_caIndexRem";
            this._caIndexRem.Style = "text-align: center; white-space: nowrap";
            this._caIndexRem.Text = "-";
            this._caIndexRem.Top = 1.249F;
            this._caIndexRem.Width = 0.6000006F;
            // 
            // _hCountSup
            // 
            this._hCountSup.Height = 0.1999999F;
            this._hCountSup.HyperLink = null;
            this._hCountSup.Left = 3.048F;
            this._hCountSup.MultiLine = false;
            this._hCountSup.Name = "_hCountSup";
            this._hCountSup.Style = "text-align: center; white-space: nowrap";
            this._hCountSup.Text = "-";
            this._hCountSup.Top = 1.449F;
            this._hCountSup.Width = 0.4000001F;
            // 
            // _hIndexSup
            // 
            this._hIndexSup.Height = 0.2029999F;
            this._hIndexSup.HyperLink = null;
            this._hIndexSup.Left = 3.448F;
            this._hIndexSup.MultiLine = false;
            this._hIndexSup.Name = "_hIndexSup";
            this._hIndexSup.Style = "text-align: center; white-space: nowrap";
            this._hIndexSup.Text = "-";
            this._hIndexSup.Top = 1.449F;
            this._hIndexSup.Width = 0.6000001F;
            // 
            // _hCountRem
            // 
            this._hCountRem.Height = 0.1960001F;
            this._hCountRem.HyperLink = null;
            this._hCountRem.Left = 5.048F;
            this._hCountRem.MultiLine = false;
            this._hCountRem.Name = "_hCountRem";
            this._hCountRem.Style = "text-align: center; white-space: nowrap";
            this._hCountRem.Text = "-";
            this._hCountRem.Top = 1.447F;
            this._hCountRem.Width = 0.3999996F;
            // 
            // _hIndexRem
            // 
            this._hIndexRem.Height = 0.196F;
            this._hIndexRem.HyperLink = null;
            this._hIndexRem.Left = 5.448F;
            this._hIndexRem.MultiLine = false;
            this._hIndexRem.Name = "_hIndexRem";
            this._hIndexRem.Style = "text-align: center; white-space: nowrap";
            this._hIndexRem.Text = "-";
            this._hIndexRem.Top = 1.451F;
            this._hIndexRem.Width = 0.6F;
            // 
            // _ohCountSup
            // 
            this._ohCountSup.Height = 0.2005F;
            this._ohCountSup.HyperLink = null;
            this._ohCountSup.Left = 3.048F;
            this._ohCountSup.MultiLine = false;
            this._ohCountSup.Name = "_ohCountSup";
            this._ohCountSup.Style = "text-align: center; white-space: nowrap";
            this._ohCountSup.Text = "-";
            this._ohCountSup.Top = 1.643F;
            this._ohCountSup.Width = 0.4F;
            // 
            // _ohIndexSup
            // 
            this._ohIndexSup.Height = 0.2005F;
            this._ohIndexSup.HyperLink = null;
            this._ohIndexSup.Left = 3.448F;
            this._ohIndexSup.MultiLine = false;
            this._ohIndexSup.Name = "_ohIndexSup";
            this._ohIndexSup.Style = "text-align: center; white-space: nowrap";
            this._ohIndexSup.Text = "-";
            this._ohIndexSup.Top = 1.643F;
            this._ohIndexSup.Width = 0.6000001F;
            // 
            // _ohCountRem
            // 
            this._ohCountRem.Height = 0.1979999F;
            this._ohCountRem.HyperLink = null;
            this._ohCountRem.Left = 5.048F;
            this._ohCountRem.MultiLine = false;
            this._ohCountRem.Name = "_ohCountRem";
            this._ohCountRem.Style = "text-align: center; white-space: nowrap";
            this._ohCountRem.Text = "-";
            this._ohCountRem.Top = 1.643F;
            this._ohCountRem.Width = 0.4000001F;
            // 
            // _ohIndexRem
            // 
            this._ohIndexRem.Height = 0.196F;
            this._ohIndexRem.HyperLink = null;
            this._ohIndexRem.Left = 5.448F;
            this._ohIndexRem.MultiLine = false;
            this._ohIndexRem.Name = "_ohIndexRem";
            this._ohIndexRem.Style = "text-align: center; white-space: nowrap";
            this._ohIndexRem.Text = "-";
            this._ohIndexRem.Top = 1.643F;
            this._ohIndexRem.Width = 0.6000004F;
            // 
            // _chCountSup
            // 
            this._chCountSup.Height = 0.2005F;
            this._chCountSup.HyperLink = null;
            this._chCountSup.Left = 3.048F;
            this._chCountSup.MultiLine = false;
            this._chCountSup.Name = "_chCountSup";
            this._chCountSup.Style = "text-align: center; white-space: nowrap";
            this._chCountSup.Text = "-";
            this._chCountSup.Top = 1.841F;
            this._chCountSup.Width = 0.4F;
            // 
            // _chIndexSup
            // 
            this._chIndexSup.Height = 0.2005F;
            this._chIndexSup.HyperLink = null;
            this._chIndexSup.Left = 3.448F;
            this._chIndexSup.MultiLine = false;
            this._chIndexSup.Name = "_chIndexSup";
            this._chIndexSup.Style = "text-align: center; white-space: nowrap";
            this._chIndexSup.Text = "-";
            this._chIndexSup.Top = 1.842F;
            this._chIndexSup.Width = 0.6000001F;
            // 
            // _chCountRem
            // 
            this._chCountRem.Height = 0.2005F;
            this._chCountRem.HyperLink = null;
            this._chCountRem.Left = 5.048F;
            this._chCountRem.MultiLine = false;
            this._chCountRem.Name = "_chCountRem";
            this._chCountRem.Style = "text-align: center; white-space: nowrap";
            this._chCountRem.Text = "-";
            this._chCountRem.Top = 1.839F;
            this._chCountRem.Width = 0.3999996F;
            // 
            // _chIndexRem
            // 
            this._chIndexRem.Height = 0.2F;
            this._chIndexRem.HyperLink = null;
            this._chIndexRem.Left = 5.448F;
            this._chIndexRem.MultiLine = false;
            this._chIndexRem.Name = "_chIndexRem";
            this._chIndexRem.Style = "text-align: center; white-space: nowrap";
            this._chIndexRem.Text = "-";
            this._chIndexRem.Top = 1.839F;
            this._chIndexRem.Width = 0.6000004F;
            // 
            // _oahCountSup
            // 
            this._oahCountSup.Height = 0.2005F;
            this._oahCountSup.HyperLink = null;
            this._oahCountSup.Left = 3.048F;
            this._oahCountSup.MultiLine = false;
            this._oahCountSup.Name = "_oahCountSup";
            this._oahCountSup.Style = "text-align: center; white-space: nowrap";
            this._oahCountSup.Text = "-";
            this._oahCountSup.Top = 2.039F;
            this._oahCountSup.Width = 0.4F;
            // 
            // _oahIndexSup
            // 
            this._oahIndexSup.Height = 0.2005F;
            this._oahIndexSup.HyperLink = null;
            this._oahIndexSup.Left = 3.448002F;
            this._oahIndexSup.MultiLine = false;
            this._oahIndexSup.Name = "_oahIndexSup";
            this._oahIndexSup.Style = "text-align: center; white-space: nowrap";
            this._oahIndexSup.Text = "-";
            this._oahIndexSup.Top = 2.041F;
            this._oahIndexSup.Width = 0.6000001F;
            // 
            // _oahCountRem
            // 
            this._oahCountRem.Height = 0.2020001F;
            this._oahCountRem.HyperLink = null;
            this._oahCountRem.Left = 5.048F;
            this._oahCountRem.MultiLine = false;
            this._oahCountRem.Name = "_oahCountRem";
            this._oahCountRem.Style = "text-align: center; white-space: nowrap";
            this._oahCountRem.Text = "-";
            this._oahCountRem.Top = 2.039F;
            this._oahCountRem.Width = 0.3999996F;
            // 
            // _oahIndexRem
            // 
            this._oahIndexRem.Height = 0.1979999F;
            this._oahIndexRem.HyperLink = null;
            this._oahIndexRem.Left = 5.448001F;
            this._oahIndexRem.MultiLine = false;
            this._oahIndexRem.Name = "_oahIndexRem";
            this._oahIndexRem.Style = "text-align: center; white-space: nowrap";
            this._oahIndexRem.Text = "-";
            this._oahIndexRem.Top = 2.039F;
            this._oahIndexRem.Width = 0.5999994F;
            // 
            // _cahCountSup
            // 
            this._cahCountSup.Height = 0.2005F;
            this._cahCountSup.HyperLink = null;
            this._cahCountSup.Left = 3.048F;
            this._cahCountSup.MultiLine = false;
            this._cahCountSup.Name = "_cahCountSup";
            this._cahCountSup.Style = "text-align: center; white-space: nowrap";
            this._cahCountSup.Text = "-";
            this._cahCountSup.Top = 2.411F;
            this._cahCountSup.Width = 0.4F;
            // 
            // _cahIndexSup
            // 
            this._cahIndexSup.Height = 0.2005F;
            this._cahIndexSup.HyperLink = null;
            this._cahIndexSup.Left = 3.448F;
            this._cahIndexSup.MultiLine = false;
            this._cahIndexSup.Name = "_cahIndexSup";
            this._cahIndexSup.Style = "text-align: center; white-space: nowrap";
            this._cahIndexSup.Text = "-";
            this._cahIndexSup.Top = 2.411F;
            this._cahIndexSup.Width = 0.6000001F;
            // 
            // _cahCountRem
            // 
            this._cahCountRem.Height = 0.2005F;
            this._cahCountRem.HyperLink = null;
            this._cahCountRem.Left = 5.048F;
            this._cahCountRem.MultiLine = false;
            this._cahCountRem.Name = "_cahCountRem";
            this._cahCountRem.Style = "text-align: center; white-space: nowrap";
            this._cahCountRem.Text = "-";
            this._cahCountRem.Top = 2.411F;
            this._cahCountRem.Width = 0.3999996F;
            // 
            // _cahIndexRem
            // 
            this._cahIndexRem.Height = 0.2005F;
            this._cahIndexRem.HyperLink = null;
            this._cahIndexRem.Left = 5.448F;
            this._cahIndexRem.MultiLine = false;
            this._cahIndexRem.Name = "_cahIndexRem";
            this._cahIndexRem.Style = "text-align: center; white-space: nowrap";
            this._cahIndexRem.Text = "-";
            this._cahIndexRem.Top = 2.411F;
            this._cahIndexRem.Width = 0.6000006F;
            // 
            // _reraCountSup
            // 
            this._reraCountSup.Height = 0.2005F;
            this._reraCountSup.HyperLink = null;
            this._reraCountSup.Left = 3.048F;
            this._reraCountSup.MultiLine = false;
            this._reraCountSup.Name = "_reraCountSup";
            this._reraCountSup.Style = "text-align: center; white-space: nowrap";
            this._reraCountSup.Text = "-";
            this._reraCountSup.Top = 2.77F;
            this._reraCountSup.Width = 0.4F;
            // 
            // _reraIndexSup
            // 
            this._reraIndexSup.Height = 0.2005F;
            this._reraIndexSup.HyperLink = null;
            this._reraIndexSup.Left = 3.448F;
            this._reraIndexSup.MultiLine = false;
            this._reraIndexSup.Name = "_reraIndexSup";
            this._reraIndexSup.Style = "text-align: center; white-space: nowrap";
            this._reraIndexSup.Text = "-";
            this._reraIndexSup.Top = 2.766F;
            this._reraIndexSup.Width = 0.6000001F;
            // 
            // _reraCountRem
            // 
            this._reraCountRem.Height = 0.2005F;
            this._reraCountRem.HyperLink = null;
            this._reraCountRem.Left = 5.048F;
            this._reraCountRem.MultiLine = false;
            this._reraCountRem.Name = "_reraCountRem";
            this._reraCountRem.Style = "text-align: center; white-space: nowrap";
            this._reraCountRem.Text = "-";
            this._reraCountRem.Top = 2.766F;
            this._reraCountRem.Width = 0.3999996F;
            // 
            // _reraIndexRem
            // 
            this._reraIndexRem.Height = 0.2005F;
            this._reraIndexRem.HyperLink = null;
            this._reraIndexRem.Left = 5.448F;
            this._reraIndexRem.MultiLine = false;
            this._reraIndexRem.Name = "_reraIndexRem";
            this._reraIndexRem.Style = "text-align: center; white-space: nowrap";
            this._reraIndexRem.Text = "-";
            this._reraIndexRem.Top = 2.766F;
            this._reraIndexRem.Width = 0.6000006F;
            // 
            // _rdCountSup
            // 
            this._rdCountSup.Height = 0.2005F;
            this._rdCountSup.HyperLink = null;
            this._rdCountSup.Left = 3.048F;
            this._rdCountSup.MultiLine = false;
            this._rdCountSup.Name = "_rdCountSup";
            this._rdCountSup.Style = "text-align: center; white-space: nowrap";
            this._rdCountSup.Text = "-";
            this._rdCountSup.Top = 3.139F;
            this._rdCountSup.Width = 0.4F;
            // 
            // _rdIndexSup
            // 
            this._rdIndexSup.Height = 0.2005F;
            this._rdIndexSup.HyperLink = null;
            this._rdIndexSup.Left = 3.448F;
            this._rdIndexSup.MultiLine = false;
            this._rdIndexSup.Name = "_rdIndexSup";
            this._rdIndexSup.Style = "text-align: center; white-space: nowrap";
            this._rdIndexSup.Text = "-";
            this._rdIndexSup.Top = 3.139F;
            this._rdIndexSup.Width = 0.6000001F;
            // 
            // _rdCountRem
            // 
            this._rdCountRem.Height = 0.2005F;
            this._rdCountRem.HyperLink = null;
            this._rdCountRem.Left = 5.048F;
            this._rdCountRem.MultiLine = false;
            this._rdCountRem.Name = "_rdCountRem";
            this._rdCountRem.Style = "text-align: center; white-space: nowrap";
            this._rdCountRem.Text = "-";
            this._rdCountRem.Top = 3.139F;
            this._rdCountRem.Width = 0.3999996F;
            // 
            // _rdIndexRem
            // 
            this._rdIndexRem.Height = 0.2005F;
            this._rdIndexRem.HyperLink = null;
            this._rdIndexRem.Left = 5.448F;
            this._rdIndexRem.MultiLine = false;
            this._rdIndexRem.Name = "_rdIndexRem";
            this._rdIndexRem.Style = "text-align: center; white-space: nowrap";
            this._rdIndexRem.Text = "-";
            this._rdIndexRem.Top = 3.139F;
            this._rdIndexRem.Width = 0.6000006F;
            // 
            // _odCountSup
            // 
            this._odCountSup.Height = 0.2005F;
            this._odCountSup.HyperLink = null;
            this._odCountSup.Left = 3.048F;
            this._odCountSup.MultiLine = false;
            this._odCountSup.Name = "_odCountSup";
            this._odCountSup.Style = "text-align: center; white-space: nowrap";
            this._odCountSup.Text = "-";
            this._odCountSup.Top = 3.493F;
            this._odCountSup.Width = 0.4F;
            // 
            // _odIndexSup
            // 
            this._odIndexSup.Height = 0.2005F;
            this._odIndexSup.HyperLink = null;
            this._odIndexSup.Left = 3.448F;
            this._odIndexSup.MultiLine = false;
            this._odIndexSup.Name = "_odIndexSup";
            this._odIndexSup.Style = "text-align: center; white-space: nowrap";
            this._odIndexSup.Text = "-";
            this._odIndexSup.Top = 3.493F;
            this._odIndexSup.Width = 0.6000001F;
            // 
            // _odCountRem
            // 
            this._odCountRem.Height = 0.2005F;
            this._odCountRem.HyperLink = null;
            this._odCountRem.Left = 5.048F;
            this._odCountRem.MultiLine = false;
            this._odCountRem.Name = "_odCountRem";
            this._odCountRem.Style = "text-align: center; white-space: nowrap";
            this._odCountRem.Text = "-";
            this._odCountRem.Top = 3.494F;
            this._odCountRem.Width = 0.3999996F;
            // 
            // _odIndexRem
            // 
            this._odIndexRem.Height = 0.2005F;
            this._odIndexRem.HyperLink = null;
            this._odIndexRem.Left = 5.448F;
            this._odIndexRem.MultiLine = false;
            this._odIndexRem.Name = "_odIndexRem";
            this._odIndexRem.Style = "text-align: center; white-space: nowrap";
            this._odIndexRem.Text = "-";
            this._odIndexRem.Top = 3.493F;
            this._odIndexRem.Width = 0.6000006F;
            // 
            // label5
            // 
            this.label5.Height = 0.3385F;
            this.label5.HyperLink = null;
            this.label5.Left = 3.048F;
            this.label5.Name = "label5";
            this.label5.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label5.Text = "Supine";
            this.label5.Top = 0.122F;
            this.label5.Width = 1F;
            // 
            // label6
            // 
            this.label6.Height = 0.3385F;
            this.label6.HyperLink = null;
            this.label6.Left = 4.048F;
            this.label6.Name = "label6";
            this.label6.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label6.Text = "Non Supine";
            this.label6.Top = 0.122F;
            this.label6.Width = 1F;
            // 
            // label12
            // 
            this.label12.Height = 0.3385F;
            this.label12.HyperLink = null;
            this.label12.Left = 5.048F;
            this.label12.Name = "label12";
            this.label12.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label12.Text = "REM";
            this.label12.Top = 0.122F;
            this.label12.Width = 1F;
            // 
            // label21
            // 
            this.label21.Height = 0.3385F;
            this.label21.HyperLink = null;
            this.label21.Left = 6.048F;
            this.label21.Name = "label21";
            this.label21.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label21.Text = "Non REM";
            this.label21.Top = 0.122F;
            this.label21.Width = 1F;
            // 
            // label1
            // 
            this.label1.Height = 0.3385F;
            this.label1.HyperLink = null;
            this.label1.Left = 2.048F;
            this.label1.Name = "label1";
            this.label1.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label1.Text = "All";
            this.label1.Top = 0.122F;
            this.label1.Width = 1F;
            // 
            // _ahCountNSup
            // 
            this._ahCountNSup.Height = 0.201F;
            this._ahCountNSup.HyperLink = null;
            this._ahCountNSup.Left = 4.048F;
            this._ahCountNSup.MultiLine = false;
            this._ahCountNSup.Name = "_ahCountNSup";
            this._ahCountNSup.Style = "text-align: center; white-space: nowrap";
            this._ahCountNSup.Text = "-";
            this._ahCountNSup.Top = 0.461F;
            this._ahCountNSup.Width = 0.4F;
            // 
            // _ahIndexNSup
            // 
            this._ahIndexNSup.Height = 0.201F;
            this._ahIndexNSup.HyperLink = null;
            this._ahIndexNSup.Left = 4.448F;
            this._ahIndexNSup.MultiLine = false;
            this._ahIndexNSup.Name = "_ahIndexNSup";
            this._ahIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._ahIndexNSup.Text = "-";
            this._ahIndexNSup.Top = 0.461F;
            this._ahIndexNSup.Width = 0.6000001F;
            // 
            // _aCountNSup
            // 
            this._aCountNSup.Height = 0.201F;
            this._aCountNSup.HyperLink = null;
            this._aCountNSup.Left = 4.048F;
            this._aCountNSup.MultiLine = false;
            this._aCountNSup.Name = "_aCountNSup";
            this._aCountNSup.Style = "text-align: center; white-space: nowrap";
            this._aCountNSup.Text = "-";
            this._aCountNSup.Top = 0.653F;
            this._aCountNSup.Width = 0.4000001F;
            // 
            // _aIndexNSup
            // 
            this._aIndexNSup.Height = 0.2000001F;
            this._aIndexNSup.HyperLink = null;
            this._aIndexNSup.Left = 4.448F;
            this._aIndexNSup.MultiLine = false;
            this._aIndexNSup.Name = "_aIndexNSup";
            this._aIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._aIndexNSup.Text = "-";
            this._aIndexNSup.Top = 0.652F;
            this._aIndexNSup.Width = 0.5999999F;
            // 
            // _oaCountNSup
            // 
            this._oaCountNSup.Height = 0.201F;
            this._oaCountNSup.HyperLink = null;
            this._oaCountNSup.Left = 4.048F;
            this._oaCountNSup.MultiLine = false;
            this._oaCountNSup.Name = "_oaCountNSup";
            this._oaCountNSup.Style = "text-align: center; white-space: nowrap";
            this._oaCountNSup.Text = "-";
            this._oaCountNSup.Top = 0.854F;
            this._oaCountNSup.Width = 0.4F;
            // 
            // _oaIndexNSup
            // 
            this._oaIndexNSup.Height = 0.201F;
            this._oaIndexNSup.HyperLink = null;
            this._oaIndexNSup.Left = 4.448F;
            this._oaIndexNSup.MultiLine = false;
            this._oaIndexNSup.Name = "_oaIndexNSup";
            this._oaIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._oaIndexNSup.Text = "-";
            this._oaIndexNSup.Top = 0.854F;
            this._oaIndexNSup.Width = 0.6000001F;
            // 
            // _maCountNSup
            // 
            this._maCountNSup.Height = 0.201F;
            this._maCountNSup.HyperLink = null;
            this._maCountNSup.Left = 4.048F;
            this._maCountNSup.MultiLine = false;
            this._maCountNSup.Name = "_maCountNSup";
            this._maCountNSup.Style = "text-align: center; white-space: nowrap";
            this._maCountNSup.Text = "-";
            this._maCountNSup.Top = 1.052F;
            this._maCountNSup.Width = 0.4000001F;
            // 
            // _maIndexNSup
            // 
            this._maIndexNSup.Height = 0.2000001F;
            this._maIndexNSup.HyperLink = null;
            this._maIndexNSup.Left = 4.448F;
            this._maIndexNSup.MultiLine = false;
            this._maIndexNSup.Name = "_maIndexNSup";
            this._maIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._maIndexNSup.Text = "-";
            this._maIndexNSup.Top = 1.047F;
            this._maIndexNSup.Width = 0.5999999F;
            // 
            // _caCountNSup
            // 
            this._caCountNSup.Height = 0.201F;
            this._caCountNSup.HyperLink = null;
            this._caCountNSup.Left = 4.048F;
            this._caCountNSup.MultiLine = false;
            this._caCountNSup.Name = "_caCountNSup";
            this._caCountNSup.Style = "text-align: center; white-space: nowrap";
            this._caCountNSup.Text = "-";
            this._caCountNSup.Top = 1.246F;
            this._caCountNSup.Width = 0.4F;
            // 
            // _caIndexNSup
            // 
            this._caIndexNSup.Height = 0.201F;
            this._caIndexNSup.HyperLink = null;
            this._caIndexNSup.Left = 4.448F;
            this._caIndexNSup.MultiLine = false;
            this._caIndexNSup.Name = "_caIndexNSup";
            this._caIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._caIndexNSup.Text = "-";
            this._caIndexNSup.Top = 1.251F;
            this._caIndexNSup.Width = 0.6000001F;
            // 
            // _hCountNSup
            // 
            this._hCountNSup.Height = 0.201F;
            this._hCountNSup.HyperLink = null;
            this._hCountNSup.Left = 4.048F;
            this._hCountNSup.MultiLine = false;
            this._hCountNSup.Name = "_hCountNSup";
            this._hCountNSup.Style = "text-align: center; white-space: nowrap";
            this._hCountNSup.Text = "-";
            this._hCountNSup.Top = 1.449F;
            this._hCountNSup.Width = 0.4000001F;
            // 
            // _hIndexNSup
            // 
            this._hIndexNSup.Height = 0.1960001F;
            this._hIndexNSup.HyperLink = null;
            this._hIndexNSup.Left = 4.448F;
            this._hIndexNSup.MultiLine = false;
            this._hIndexNSup.Name = "_hIndexNSup";
            this._hIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._hIndexNSup.Text = "-";
            this._hIndexNSup.Top = 1.447F;
            this._hIndexNSup.Width = 0.5999999F;
            // 
            // _ohCountNSup
            // 
            this._ohCountNSup.Height = 0.198F;
            this._ohCountNSup.HyperLink = null;
            this._ohCountNSup.Left = 4.048F;
            this._ohCountNSup.MultiLine = false;
            this._ohCountNSup.Name = "_ohCountNSup";
            this._ohCountNSup.Style = "text-align: center; white-space: nowrap";
            this._ohCountNSup.Text = "-";
            this._ohCountNSup.Top = 1.643F;
            this._ohCountNSup.Width = 0.4000001F;
            // 
            // _chIndexNSup
            // 
            this._chIndexNSup.Height = 0.198F;
            this._chIndexNSup.HyperLink = null;
            this._chIndexNSup.Left = 4.448F;
            this._chIndexNSup.MultiLine = false;
            this._chIndexNSup.Name = "_chIndexNSup";
            this._chIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._chIndexNSup.Text = "-";
            this._chIndexNSup.Top = 1.841F;
            this._chIndexNSup.Width = 0.5999999F;
            // 
            // _chCountNSup
            // 
            this._chCountNSup.Height = 0.198F;
            this._chCountNSup.HyperLink = null;
            this._chCountNSup.Left = 4.048F;
            this._chCountNSup.MultiLine = false;
            this._chCountNSup.Name = "_chCountNSup";
            this._chCountNSup.Style = "text-align: center; white-space: nowrap";
            this._chCountNSup.Text = "-";
            this._chCountNSup.Top = 1.841F;
            this._chCountNSup.Width = 0.4000001F;
            // 
            // _ohIndexNSup
            // 
            this._ohIndexNSup.Height = 0.198F;
            this._ohIndexNSup.HyperLink = null;
            this._ohIndexNSup.Left = 4.448F;
            this._ohIndexNSup.MultiLine = false;
            this._ohIndexNSup.Name = "_ohIndexNSup";
            this._ohIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._ohIndexNSup.Text = "-";
            this._ohIndexNSup.Top = 1.643F;
            this._ohIndexNSup.Width = 0.5999999F;
            // 
            // _oahCountNSup
            // 
            this._oahCountNSup.Height = 0.2000001F;
            this._oahCountNSup.HyperLink = null;
            this._oahCountNSup.Left = 4.048F;
            this._oahCountNSup.MultiLine = false;
            this._oahCountNSup.Name = "_oahCountNSup";
            this._oahCountNSup.Style = "text-align: center; white-space: nowrap";
            this._oahCountNSup.Text = "-";
            this._oahCountNSup.Top = 2.039F;
            this._oahCountNSup.Width = 0.4000001F;
            // 
            // _cahCountNSup
            // 
            this._cahCountNSup.Height = 0.198F;
            this._cahCountNSup.HyperLink = null;
            this._cahCountNSup.Left = 4.048F;
            this._cahCountNSup.MultiLine = false;
            this._cahCountNSup.Name = "_cahCountNSup";
            this._cahCountNSup.Style = "text-align: center; white-space: nowrap";
            this._cahCountNSup.Text = "-";
            this._cahCountNSup.Top = 2.411F;
            this._cahCountNSup.Width = 0.4000001F;
            // 
            // _reraCountNSup
            // 
            this._reraCountNSup.Height = 0.198F;
            this._reraCountNSup.HyperLink = null;
            this._reraCountNSup.Left = 4.048F;
            this._reraCountNSup.MultiLine = false;
            this._reraCountNSup.Name = "_reraCountNSup";
            this._reraCountNSup.Style = "text-align: center; white-space: nowrap";
            this._reraCountNSup.Text = "-";
            this._reraCountNSup.Top = 2.766F;
            this._reraCountNSup.Width = 0.4000001F;
            // 
            // _rdCountNSup
            // 
            this._rdCountNSup.Height = 0.2000001F;
            this._rdCountNSup.HyperLink = null;
            this._rdCountNSup.Left = 4.048F;
            this._rdCountNSup.MultiLine = false;
            this._rdCountNSup.Name = "_rdCountNSup";
            this._rdCountNSup.Style = "text-align: center; white-space: nowrap";
            this._rdCountNSup.Text = "-";
            this._rdCountNSup.Top = 3.133F;
            this._rdCountNSup.Width = 0.4000001F;
            // 
            // _odCountNSup
            // 
            this._odCountNSup.Height = 0.2000001F;
            this._odCountNSup.HyperLink = null;
            this._odCountNSup.Left = 4.048F;
            this._odCountNSup.MultiLine = false;
            this._odCountNSup.Name = "_odCountNSup";
            this._odCountNSup.Style = "text-align: center; white-space: nowrap";
            this._odCountNSup.Text = "-";
            this._odCountNSup.Top = 3.489F;
            this._odCountNSup.Width = 0.4000001F;
            // 
            // _oahIndexNSup
            // 
            this._oahIndexNSup.Height = 0.198F;
            this._oahIndexNSup.HyperLink = null;
            this._oahIndexNSup.Left = 4.448F;
            this._oahIndexNSup.MultiLine = false;
            this._oahIndexNSup.Name = "_oahIndexNSup";
            this._oahIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._oahIndexNSup.Text = "-";
            this._oahIndexNSup.Top = 2.039F;
            this._oahIndexNSup.Width = 0.5999999F;
            // 
            // _cahIndexNSup
            // 
            this._cahIndexNSup.Height = 0.198F;
            this._cahIndexNSup.HyperLink = null;
            this._cahIndexNSup.Left = 4.448F;
            this._cahIndexNSup.MultiLine = false;
            this._cahIndexNSup.Name = "_cahIndexNSup";
            this._cahIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._cahIndexNSup.Text = "-";
            this._cahIndexNSup.Top = 2.411F;
            this._cahIndexNSup.Width = 0.5999999F;
            // 
            // _reraIndexNSup
            // 
            this._reraIndexNSup.Height = 0.198F;
            this._reraIndexNSup.HyperLink = null;
            this._reraIndexNSup.Left = 4.448F;
            this._reraIndexNSup.MultiLine = false;
            this._reraIndexNSup.Name = "_reraIndexNSup";
            this._reraIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._reraIndexNSup.Text = "-";
            this._reraIndexNSup.Top = 2.766F;
            this._reraIndexNSup.Width = 0.5999999F;
            // 
            // _rdIndexNSup
            // 
            this._rdIndexNSup.Height = 0.198F;
            this._rdIndexNSup.HyperLink = null;
            this._rdIndexNSup.Left = 4.448F;
            this._rdIndexNSup.MultiLine = false;
            this._rdIndexNSup.Name = "_rdIndexNSup";
            this._rdIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._rdIndexNSup.Text = "-";
            this._rdIndexNSup.Top = 3.135F;
            this._rdIndexNSup.Width = 0.5999999F;
            // 
            // _odIndexNSup
            // 
            this._odIndexNSup.Height = 0.198F;
            this._odIndexNSup.HyperLink = null;
            this._odIndexNSup.Left = 4.448F;
            this._odIndexNSup.MultiLine = false;
            this._odIndexNSup.Name = "_odIndexNSup";
            this._odIndexNSup.Style = "text-align: center; white-space: nowrap";
            this._odIndexNSup.Text = "-";
            this._odIndexNSup.Top = 3.489F;
            this._odIndexNSup.Width = 0.5999999F;
            // 
            // _ahCountNRem
            // 
            this._ahCountNRem.Height = 0.201F;
            this._ahCountNRem.HyperLink = null;
            this._ahCountNRem.Left = 6.048F;
            this._ahCountNRem.MultiLine = false;
            this._ahCountNRem.Name = "_ahCountNRem";
            this._ahCountNRem.Style = "text-align: center; white-space: nowrap";
            this._ahCountNRem.Text = "-";
            this._ahCountNRem.Top = 0.461F;
            this._ahCountNRem.Width = 0.4F;
            // 
            // _ahIndexNRem
            // 
            this._ahIndexNRem.Height = 0.201F;
            this._ahIndexNRem.HyperLink = null;
            this._ahIndexNRem.Left = 6.448F;
            this._ahIndexNRem.MultiLine = false;
            this._ahIndexNRem.Name = "_ahIndexNRem";
            this._ahIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._ahIndexNRem.Text = "-";
            this._ahIndexNRem.Top = 0.461F;
            this._ahIndexNRem.Width = 0.6000001F;
            // 
            // _aCountNRem
            // 
            this._aCountNRem.Height = 0.201F;
            this._aCountNRem.HyperLink = null;
            this._aCountNRem.Left = 6.048F;
            this._aCountNRem.MultiLine = false;
            this._aCountNRem.Name = "_aCountNRem";
            this._aCountNRem.Style = "text-align: center; white-space: nowrap";
            this._aCountNRem.Text = "-";
            this._aCountNRem.Top = 0.652F;
            this._aCountNRem.Width = 0.4F;
            // 
            // _aIndexNRem
            // 
            this._aIndexNRem.Height = 0.201F;
            this._aIndexNRem.HyperLink = null;
            this._aIndexNRem.Left = 6.448001F;
            this._aIndexNRem.MultiLine = false;
            this._aIndexNRem.Name = "_aIndexNRem";
            this._aIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._aIndexNRem.Text = "-";
            this._aIndexNRem.Top = 0.652F;
            this._aIndexNRem.Width = 0.6000001F;
            // 
            // _oaCountNRem
            // 
            this._oaCountNRem.Height = 0.201F;
            this._oaCountNRem.HyperLink = null;
            this._oaCountNRem.Left = 6.048F;
            this._oaCountNRem.MultiLine = false;
            this._oaCountNRem.Name = "_oaCountNRem";
            this._oaCountNRem.Style = "text-align: center; white-space: nowrap";
            this._oaCountNRem.Text = "-";
            this._oaCountNRem.Top = 0.85F;
            this._oaCountNRem.Width = 0.4F;
            // 
            // _oaIndexNRem
            // 
            this._oaIndexNRem.Height = 0.201F;
            this._oaIndexNRem.HyperLink = null;
            this._oaIndexNRem.Left = 6.448F;
            this._oaIndexNRem.MultiLine = false;
            this._oaIndexNRem.Name = "_oaIndexNRem";
            this._oaIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._oaIndexNRem.Text = "-";
            this._oaIndexNRem.Top = 0.85F;
            this._oaIndexNRem.Width = 0.6000001F;
            // 
            // _maCountNRem
            // 
            this._maCountNRem.Height = 0.201F;
            this._maCountNRem.HyperLink = null;
            this._maCountNRem.Left = 6.048F;
            this._maCountNRem.MultiLine = false;
            this._maCountNRem.Name = "_maCountNRem";
            this._maCountNRem.Style = "text-align: center; white-space: nowrap";
            this._maCountNRem.Text = "-";
            this._maCountNRem.Top = 1.048F;
            this._maCountNRem.Width = 0.4F;
            // 
            // _maIndexNRem
            // 
            this._maIndexNRem.Height = 0.201F;
            this._maIndexNRem.HyperLink = null;
            this._maIndexNRem.Left = 6.448F;
            this._maIndexNRem.MultiLine = false;
            this._maIndexNRem.Name = "_maIndexNRem";
            this._maIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._maIndexNRem.Text = "-";
            this._maIndexNRem.Top = 1.048F;
            this._maIndexNRem.Width = 0.6000001F;
            // 
            // _caCountNRem
            // 
            this._caCountNRem.Height = 0.201F;
            this._caCountNRem.HyperLink = null;
            this._caCountNRem.Left = 6.048F;
            this._caCountNRem.MultiLine = false;
            this._caCountNRem.Name = "_caCountNRem";
            this._caCountNRem.Style = "text-align: center; white-space: nowrap";
            this._caCountNRem.Text = "-";
            this._caCountNRem.Top = 1.246F;
            this._caCountNRem.Width = 0.4F;
            // 
            // _caIndexNRem
            // 
            this._caIndexNRem.Height = 0.201F;
            this._caIndexNRem.HyperLink = null;
            this._caIndexNRem.Left = 6.448F;
            this._caIndexNRem.MultiLine = false;
            this._caIndexNRem.Name = "_caIndexNRem";
            this._caIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._caIndexNRem.Text = "-";
            this._caIndexNRem.Top = 1.246F;
            this._caIndexNRem.Width = 0.6000001F;
            // 
            // _hCountNRem
            // 
            this._hCountNRem.Height = 0.201F;
            this._hCountNRem.HyperLink = null;
            this._hCountNRem.Left = 6.048F;
            this._hCountNRem.MultiLine = false;
            this._hCountNRem.Name = "_hCountNRem";
            this._hCountNRem.Style = "text-align: center; white-space: nowrap";
            this._hCountNRem.Text = "-";
            this._hCountNRem.Top = 1.447F;
            this._hCountNRem.Width = 0.4F;
            // 
            // _hIndexNRem
            // 
            this._hIndexNRem.Height = 0.201F;
            this._hIndexNRem.HyperLink = null;
            this._hIndexNRem.Left = 6.448F;
            this._hIndexNRem.MultiLine = false;
            this._hIndexNRem.Name = "_hIndexNRem";
            this._hIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._hIndexNRem.Text = "-";
            this._hIndexNRem.Top = 1.447F;
            this._hIndexNRem.Width = 0.6000001F;
            // 
            // _ohCountNRem
            // 
            this._ohCountNRem.Height = 0.201F;
            this._ohCountNRem.HyperLink = null;
            this._ohCountNRem.Left = 6.048F;
            this._ohCountNRem.MultiLine = false;
            this._ohCountNRem.Name = "_ohCountNRem";
            this._ohCountNRem.Style = "text-align: center; white-space: nowrap";
            this._ohCountNRem.Text = "-";
            this._ohCountNRem.Top = 1.648F;
            this._ohCountNRem.Width = 0.4F;
            // 
            // _ohIndexNRem
            // 
            this._ohIndexNRem.Height = 0.201F;
            this._ohIndexNRem.HyperLink = null;
            this._ohIndexNRem.Left = 6.448F;
            this._ohIndexNRem.MultiLine = false;
            this._ohIndexNRem.Name = "_ohIndexNRem";
            this._ohIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._ohIndexNRem.Text = "-";
            this._ohIndexNRem.Top = 1.648F;
            this._ohIndexNRem.Width = 0.6000001F;
            // 
            // _chCountNRem
            // 
            this._chCountNRem.Height = 0.201F;
            this._chCountNRem.HyperLink = null;
            this._chCountNRem.Left = 6.048F;
            this._chCountNRem.MultiLine = false;
            this._chCountNRem.Name = "_chCountNRem";
            this._chCountNRem.Style = "text-align: center; white-space: nowrap";
            this._chCountNRem.Text = "-";
            this._chCountNRem.Top = 1.839F;
            this._chCountNRem.Width = 0.4F;
            // 
            // _chIndexNRem
            // 
            this._chIndexNRem.Height = 0.201F;
            this._chIndexNRem.HyperLink = null;
            this._chIndexNRem.Left = 6.448F;
            this._chIndexNRem.MultiLine = false;
            this._chIndexNRem.Name = "_chIndexNRem";
            this._chIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._chIndexNRem.Text = "-";
            this._chIndexNRem.Top = 1.839F;
            this._chIndexNRem.Width = 0.6000001F;
            // 
            // _oahCountNRem
            // 
            this._oahCountNRem.Height = 0.201F;
            this._oahCountNRem.HyperLink = null;
            this._oahCountNRem.Left = 6.048F;
            this._oahCountNRem.MultiLine = false;
            this._oahCountNRem.Name = "_oahCountNRem";
            this._oahCountNRem.Style = "text-align: center; white-space: nowrap";
            this._oahCountNRem.Text = "-";
            this._oahCountNRem.Top = 2.039F;
            this._oahCountNRem.Width = 0.4F;
            // 
            // _oahIndexNRem
            // 
            this._oahIndexNRem.Height = 0.201F;
            this._oahIndexNRem.HyperLink = null;
            this._oahIndexNRem.Left = 6.448F;
            this._oahIndexNRem.MultiLine = false;
            this._oahIndexNRem.Name = "_oahIndexNRem";
            this._oahIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._oahIndexNRem.Text = "-";
            this._oahIndexNRem.Top = 2.039F;
            this._oahIndexNRem.Width = 0.6000001F;
            // 
            // _cahCountNRem
            // 
            this._cahCountNRem.Height = 0.201F;
            this._cahCountNRem.HyperLink = null;
            this._cahCountNRem.Left = 6.048F;
            this._cahCountNRem.MultiLine = false;
            this._cahCountNRem.Name = "_cahCountNRem";
            this._cahCountNRem.Style = "text-align: center; white-space: nowrap";
            this._cahCountNRem.Text = "-";
            this._cahCountNRem.Top = 2.411F;
            this._cahCountNRem.Width = 0.4F;
            // 
            // _cahIndexNRem
            // 
            this._cahIndexNRem.Height = 0.201F;
            this._cahIndexNRem.HyperLink = null;
            this._cahIndexNRem.Left = 6.448F;
            this._cahIndexNRem.MultiLine = false;
            this._cahIndexNRem.Name = "_cahIndexNRem";
            this._cahIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._cahIndexNRem.Text = "-";
            this._cahIndexNRem.Top = 2.411F;
            this._cahIndexNRem.Width = 0.6000001F;
            // 
            // _reraCountNRem
            // 
            this._reraCountNRem.Height = 0.201F;
            this._reraCountNRem.HyperLink = null;
            this._reraCountNRem.Left = 6.048F;
            this._reraCountNRem.MultiLine = false;
            this._reraCountNRem.Name = "_reraCountNRem";
            this._reraCountNRem.Style = "text-align: center; white-space: nowrap";
            this._reraCountNRem.Text = "-";
            this._reraCountNRem.Top = 2.77F;
            this._reraCountNRem.Width = 0.4F;
            // 
            // _reraIndexNRem
            // 
            this._reraIndexNRem.Height = 0.201F;
            this._reraIndexNRem.HyperLink = null;
            this._reraIndexNRem.Left = 6.448F;
            this._reraIndexNRem.MultiLine = false;
            this._reraIndexNRem.Name = "_reraIndexNRem";
            this._reraIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._reraIndexNRem.Text = "-";
            this._reraIndexNRem.Top = 2.77F;
            this._reraIndexNRem.Width = 0.6000001F;
            // 
            // _rdCountNRem
            // 
            this._rdCountNRem.Height = 0.201F;
            this._rdCountNRem.HyperLink = null;
            this._rdCountNRem.Left = 6.048F;
            this._rdCountNRem.MultiLine = false;
            this._rdCountNRem.Name = "_rdCountNRem";
            this._rdCountNRem.Style = "text-align: center; white-space: nowrap";
            this._rdCountNRem.Text = "-";
            this._rdCountNRem.Top = 3.139F;
            this._rdCountNRem.Width = 0.4F;
            // 
            // _rdIndexNRem
            // 
            this._rdIndexNRem.Height = 0.201F;
            this._rdIndexNRem.HyperLink = null;
            this._rdIndexNRem.Left = 6.448F;
            this._rdIndexNRem.MultiLine = false;
            this._rdIndexNRem.Name = "_rdIndexNRem";
            this._rdIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._rdIndexNRem.Text = "-";
            this._rdIndexNRem.Top = 3.139F;
            this._rdIndexNRem.Width = 0.6000001F;
            // 
            // _odCountNRem
            // 
            this._odCountNRem.Height = 0.201F;
            this._odCountNRem.HyperLink = null;
            this._odCountNRem.Left = 6.048F;
            this._odCountNRem.MultiLine = false;
            this._odCountNRem.Name = "_odCountNRem";
            this._odCountNRem.Style = "text-align: center; white-space: nowrap";
            this._odCountNRem.Text = "-";
            this._odCountNRem.Top = 3.494F;
            this._odCountNRem.Width = 0.4F;
            // 
            // _odIndexNRem
            // 
            this._odIndexNRem.Height = 0.201F;
            this._odIndexNRem.HyperLink = null;
            this._odIndexNRem.Left = 6.448F;
            this._odIndexNRem.MultiLine = false;
            this._odIndexNRem.Name = "_odIndexNRem";
            this._odIndexNRem.Style = "text-align: center; white-space: nowrap";
            this._odIndexNRem.Text = "-";
            this._odIndexNRem.Top = 3.494F;
            this._odIndexNRem.Width = 0.6000001F;
            // 
            // line1
            // 
            this.line1.Height = 3.573F;
            this.line1.Left = 3.048F;
            this.line1.LineWeight = 1F;
            this.line1.Name = "line1";
            this.line1.Top = 0.122F;
            this.line1.Width = 0F;
            this.line1.X1 = 3.048F;
            this.line1.X2 = 3.048F;
            this.line1.Y1 = 0.122F;
            this.line1.Y2 = 3.695F;
            // 
            // line3
            // 
            this.line3.Height = 3.573F;
            this.line3.Left = 4.048F;
            this.line3.LineWeight = 1F;
            this.line3.Name = "line3";
            this.line3.Top = 0.122F;
            this.line3.Width = 4.768372E-07F;
            this.line3.X1 = 4.048F;
            this.line3.X2 = 4.048F;
            this.line3.Y1 = 0.122F;
            this.line3.Y2 = 3.695F;
            // 
            // line6
            // 
            this.line6.Height = 3.573F;
            this.line6.Left = 5.048F;
            this.line6.LineWeight = 1F;
            this.line6.Name = "line6";
            this.line6.Top = 0.122F;
            this.line6.Width = 4.768372E-07F;
            this.line6.X1 = 5.048F;
            this.line6.X2 = 5.048F;
            this.line6.Y1 = 0.122F;
            this.line6.Y2 = 3.695F;
            // 
            // line9
            // 
            this.line9.Height = 3.573F;
            this.line9.Left = 6.048F;
            this.line9.LineWeight = 1F;
            this.line9.Name = "line9";
            this.line9.Top = 0.122F;
            this.line9.Width = 4.768372E-07F;
            this.line9.X1 = 6.048F;
            this.line9.X2 = 6.048F;
            this.line9.Y1 = 0.122F;
            this.line9.Y2 = 3.695F;
            // 
            // line10
            // 
            this.line10.Height = 3.573F;
            this.line10.Left = 7.048F;
            this.line10.LineWeight = 1F;
            this.line10.Name = "line10";
            this.line10.Top = 0.122F;
            this.line10.Width = 4.768372E-07F;
            this.line10.X1 = 7.048F;
            this.line10.X2 = 7.048F;
            this.line10.Y1 = 0.122F;
            this.line10.Y2 = 3.695F;
            // 
            // line2
            // 
            this.line2.Height = 3.573F;
            this.line2.Left = 2.048F;
            this.line2.LineWeight = 1F;
            this.line2.Name = "line2";
            this.line2.Top = 0.1220002F;
            this.line2.Width = 0F;
            this.line2.X1 = 2.048F;
            this.line2.X2 = 2.048F;
            this.line2.Y1 = 0.1220002F;
            this.line2.Y2 = 3.695F;
            // 
            // line5
            // 
            this.line5.Height = 0F;
            this.line5.Left = 0.059F;
            this.line5.LineWeight = 1F;
            this.line5.Name = "line5";
            this.line5.Top = 0.461F;
            this.line5.Width = 6.989F;
            this.line5.X1 = 0.059F;
            this.line5.X2 = 7.048F;
            this.line5.Y1 = 0.461F;
            this.line5.Y2 = 0.461F;
            // 
            // line4
            // 
            this.line4.Height = 0F;
            this.line4.Left = 0.059F;
            this.line4.LineWeight = 1F;
            this.line4.Name = "line4";
            this.line4.Top = 3.695F;
            this.line4.Width = 6.989F;
            this.line4.X1 = 0.059F;
            this.line4.X2 = 7.048F;
            this.line4.Y1 = 3.695F;
            this.line4.Y2 = 3.695F;
            // 
            // textBox18
            // 
            this.textBox18.Height = 0.2F;
            this.textBox18.Left = 0.059F;
            this.textBox18.Name = "textBox18";
            this.textBox18.Text = "Desaturation:";
            this.textBox18.Top = 4.834002F;
            this.textBox18.Width = 1.989F;
            // 
            // label2
            // 
            this.label2.Height = 0.1924996F;
            this.label2.HyperLink = null;
            this.label2.Left = 2.048F;
            this.label2.Name = "label2";
            this.label2.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label2.Text = "100-95%";
            this.label2.Top = 4.602001F;
            this.label2.Width = 1F;
            // 
            // label3
            // 
            this.label3.Height = 0.1924996F;
            this.label3.HyperLink = null;
            this.label3.Left = 2.048F;
            this.label3.Name = "label3";
            this.label3.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label3.Text = "Lowest %";
            this.label3.Top = 4.410001F;
            this.label3.Width = 5F;
            // 
            // label4
            // 
            this.label4.Height = 0.1924996F;
            this.label4.HyperLink = null;
            this.label4.Left = 3.048F;
            this.label4.Name = "label4";
            this.label4.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label4.Text = "95-90%";
            this.label4.Top = 4.602001F;
            this.label4.Width = 1F;
            // 
            // label7
            // 
            this.label7.Height = 0.1924996F;
            this.label7.HyperLink = null;
            this.label7.Left = 4.048F;
            this.label7.Name = "label7";
            this.label7.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label7.Text = "90-85%";
            this.label7.Top = 4.602001F;
            this.label7.Width = 1F;
            // 
            // label8
            // 
            this.label8.Height = 0.1924996F;
            this.label8.HyperLink = null;
            this.label8.Left = 5.048F;
            this.label8.Name = "label8";
            this.label8.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label8.Text = "85-80%";
            this.label8.Top = 4.602001F;
            this.label8.Width = 1F;
            // 
            // label9
            // 
            this.label9.Height = 0.1924996F;
            this.label9.HyperLink = null;
            this.label9.Left = 6.048F;
            this.label9.Name = "label9";
            this.label9.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: ce" +
                "nter; vertical-align: middle; ddo-char-set: 0";
            this.label9.Text = "< 80%";
            this.label9.Top = 4.602001F;
            this.label9.Width = 1F;
            // 
            // line7
            // 
            this.line7.Height = 0F;
            this.line7.Left = 0.059F;
            this.line7.LineWeight = 1F;
            this.line7.Name = "line7";
            this.line7.Top = 4.794002F;
            this.line7.Width = 6.989F;
            this.line7.X1 = 0.059F;
            this.line7.X2 = 7.048F;
            this.line7.Y1 = 4.794002F;
            this.line7.Y2 = 4.794002F;
            // 
            // line8
            // 
            this.line8.Height = 0.6240005F;
            this.line8.Left = 2.048F;
            this.line8.LineWeight = 1F;
            this.line8.Name = "line8";
            this.line8.Top = 4.410001F;
            this.line8.Width = 0F;
            this.line8.X1 = 2.048F;
            this.line8.X2 = 2.048F;
            this.line8.Y1 = 4.410001F;
            this.line8.Y2 = 5.034001F;
            // 
            // line11
            // 
            this.line11.Height = 0.4320002F;
            this.line11.Left = 3.048F;
            this.line11.LineWeight = 1F;
            this.line11.Name = "line11";
            this.line11.Top = 4.602001F;
            this.line11.Width = 0F;
            this.line11.X1 = 3.048F;
            this.line11.X2 = 3.048F;
            this.line11.Y1 = 4.602001F;
            this.line11.Y2 = 5.034001F;
            // 
            // line12
            // 
            this.line12.Height = 0.4320002F;
            this.line12.Left = 4.048F;
            this.line12.LineWeight = 1F;
            this.line12.Name = "line12";
            this.line12.Top = 4.602001F;
            this.line12.Width = 0F;
            this.line12.X1 = 4.048F;
            this.line12.X2 = 4.048F;
            this.line12.Y1 = 4.602001F;
            this.line12.Y2 = 5.034001F;
            // 
            // line13
            // 
            this.line13.Height = 0.4320002F;
            this.line13.Left = 5.048F;
            this.line13.LineWeight = 1F;
            this.line13.Name = "line13";
            this.line13.Top = 4.602001F;
            this.line13.Width = 0F;
            this.line13.X1 = 5.048F;
            this.line13.X2 = 5.048F;
            this.line13.Y1 = 4.602001F;
            this.line13.Y2 = 5.034001F;
            // 
            // line14
            // 
            this.line14.Height = 0.4320002F;
            this.line14.Left = 6.048F;
            this.line14.LineWeight = 1F;
            this.line14.Name = "line14";
            this.line14.Top = 4.602001F;
            this.line14.Width = 0F;
            this.line14.X1 = 6.048F;
            this.line14.X2 = 6.048F;
            this.line14.Y1 = 4.602001F;
            this.line14.Y2 = 5.034001F;
            // 
            // line15
            // 
            this.line15.Height = 0.6240005F;
            this.line15.Left = 7.048F;
            this.line15.LineWeight = 1F;
            this.line15.Name = "line15";
            this.line15.Top = 4.410001F;
            this.line15.Width = 0F;
            this.line15.X1 = 7.048F;
            this.line15.X2 = 7.048F;
            this.line15.Y1 = 4.410001F;
            this.line15.Y2 = 5.034001F;
            // 
            // line16
            // 
            this.line16.Height = 0F;
            this.line16.Left = 0.059F;
            this.line16.LineWeight = 1F;
            this.line16.Name = "line16";
            this.line16.Top = 5.034001F;
            this.line16.Width = 6.989F;
            this.line16.X1 = 0.059F;
            this.line16.X2 = 7.048F;
            this.line16.Y1 = 5.034001F;
            this.line16.Y2 = 5.034001F;
            // 
            // _d95Count
            // 
            this._d95Count.Height = 0.201F;
            this._d95Count.HyperLink = null;
            this._d95Count.Left = 2.048F;
            this._d95Count.MultiLine = false;
            this._d95Count.Name = "_d95Count";
            this._d95Count.Style = "text-align: center; white-space: nowrap";
            this._d95Count.Text = "-";
            this._d95Count.Top = 4.834002F;
            this._d95Count.Width = 0.4F;
            // 
            // _d95Index
            // 
            this._d95Index.Height = 0.201F;
            this._d95Index.HyperLink = null;
            this._d95Index.Left = 2.448F;
            this._d95Index.MultiLine = false;
            this._d95Index.Name = "_d95Index";
            this._d95Index.Style = "text-align: center; white-space: nowrap";
            this._d95Index.Text = "-";
            this._d95Index.Top = 4.834002F;
            this._d95Index.Width = 0.6000001F;
            // 
            // _d90Count
            // 
            this._d90Count.Height = 0.201F;
            this._d90Count.HyperLink = null;
            this._d90Count.Left = 3.048F;
            this._d90Count.MultiLine = false;
            this._d90Count.Name = "_d90Count";
            this._d90Count.Style = "text-align: center; white-space: nowrap";
            this._d90Count.Text = "-";
            this._d90Count.Top = 4.834002F;
            this._d90Count.Width = 0.4F;
            // 
            // _d90Index
            // 
            this._d90Index.Height = 0.201F;
            this._d90Index.HyperLink = null;
            this._d90Index.Left = 3.448F;
            this._d90Index.MultiLine = false;
            this._d90Index.Name = "_d90Index";
            this._d90Index.Style = "text-align: center; white-space: nowrap";
            this._d90Index.Text = "-";
            this._d90Index.Top = 4.834002F;
            this._d90Index.Width = 0.6000001F;
            // 
            // _d85Count
            // 
            this._d85Count.Height = 0.201F;
            this._d85Count.HyperLink = null;
            this._d85Count.Left = 4.048F;
            this._d85Count.MultiLine = false;
            this._d85Count.Name = "_d85Count";
            this._d85Count.Style = "text-align: center; white-space: nowrap";
            this._d85Count.Text = "-";
            this._d85Count.Top = 4.834002F;
            this._d85Count.Width = 0.4F;
            // 
            // _d85Index
            // 
            this._d85Index.Height = 0.201F;
            this._d85Index.HyperLink = null;
            this._d85Index.Left = 4.448F;
            this._d85Index.MultiLine = false;
            this._d85Index.Name = "_d85Index";
            this._d85Index.Style = "text-align: center; white-space: nowrap";
            this._d85Index.Text = "-";
            this._d85Index.Top = 4.834002F;
            this._d85Index.Width = 0.6000001F;
            // 
            // _d80Count
            // 
            this._d80Count.Height = 0.201F;
            this._d80Count.HyperLink = null;
            this._d80Count.Left = 5.048F;
            this._d80Count.MultiLine = false;
            this._d80Count.Name = "_d80Count";
            this._d80Count.Style = "text-align: center; white-space: nowrap";
            this._d80Count.Text = "-";
            this._d80Count.Top = 4.834002F;
            this._d80Count.Width = 0.4F;
            // 
            // _d80Index
            // 
            this._d80Index.Height = 0.201F;
            this._d80Index.HyperLink = null;
            this._d80Index.Left = 5.448F;
            this._d80Index.MultiLine = false;
            this._d80Index.Name = "_d80Index";
            this._d80Index.Style = "text-align: center; white-space: nowrap";
            this._d80Index.Text = "-";
            this._d80Index.Top = 4.834002F;
            this._d80Index.Width = 0.6000001F;
            // 
            // _dLt80Count
            // 
            this._dLt80Count.Height = 0.201F;
            this._dLt80Count.HyperLink = null;
            this._dLt80Count.Left = 6.048F;
            this._dLt80Count.MultiLine = false;
            this._dLt80Count.Name = "_dLt80Count";
            this._dLt80Count.Style = "text-align: center; white-space: nowrap";
            this._dLt80Count.Text = "-";
            this._dLt80Count.Top = 4.834002F;
            this._dLt80Count.Width = 0.4F;
            // 
            // _dLt80Index
            // 
            this._dLt80Index.Height = 0.201F;
            this._dLt80Index.HyperLink = null;
            this._dLt80Index.Left = 6.448F;
            this._dLt80Index.MultiLine = false;
            this._dLt80Index.Name = "_dLt80Index";
            this._dLt80Index.Style = "text-align: center; white-space: nowrap";
            this._dLt80Index.Text = "-";
            this._dLt80Index.Top = 4.834002F;
            this._dLt80Index.Width = 0.6000001F;
            // 
            // AasmRespiratoryEvents
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            this.PrintWidth = 7.104167F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; f" +
                        "ont-size: 10pt; color: Black", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style:" +
                        " italic", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this._hCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._caCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._caIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._meanOxygenSaturation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._minOxygenSaturation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._caCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._caIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._caCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._caIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._caCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._caIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odCountNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odIndexNSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oaIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._caCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._caIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ohIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._oahIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cahIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rdIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odCountNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odIndexNRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._d95Count)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._d95Index)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._d90Count)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._d90Index)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._d85Count)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._d85Index)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._d80Count)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._d80Index)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dLt80Count)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dLt80Index)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
