/*
 * Fills a six-by-six grid of report labels with counts of transitions between sleep states, taken
 * from the report context's sleep statistics. InitializeComponent lays out the labels and hooks
 * Detail_Format to the detail section's Format event, which calls Transition. Transition pairs the
 * label fields with six state expressions by index and asks the statistics for a count for each
 * ordered pair. Context has to be assigned before rendering, since Transition reads it.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;

using System.Resources;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using EE = Lorvitor.ComponentModel.Expression;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.UI.Forms;

#endregion

namespace BraneRix.TordeRex
{
	public class RodentSleepTransition2 : ActiveReport3, IReportPart
	{
		#region IReportPart Members

		public bool KeepWithNext
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Each Format pass rewrites all 36 labels from the current Context.
		/// </summary>
		private void Detail_Format(object sender, EventArgs eArgs)
		{
			Transition();
		}

		void Transition()
		{
			// The row index is the from-state and the column index is the to-state. This order
			// must match the states list and the headings placed in InitializeComponent, or counts
			// land under the wrong headings.
			Label[,] lbl = new Label [6, 6]
			{
				{ Transition_0_0, Transition_0_1, Transition_0_2, Transition_0_3, Transition_0_4, Transition_0_5 },
				{ Transition_1_0, Transition_1_1, Transition_1_2, Transition_1_3, Transition_1_4, Transition_1_5 },
				{ Transition_2_0, Transition_2_1, Transition_2_2, Transition_2_3, Transition_2_4, Transition_2_5 },
				{ Transition_3_0, Transition_3_1, Transition_3_2, Transition_3_3, Transition_3_4, Transition_3_5 },
				{ Transition_4_0, Transition_4_1, Transition_4_2, Transition_4_3, Transition_4_4, Transition_4_5 },
				{ Transition_5_0, Transition_5_1, Transition_5_2, Transition_5_3, Transition_5_4, Transition_5_5 }
			};

			// Entry 3 is the bitwise OR of two values, so row 3 and column 3 pass that combined
			// value to TransitionCount.
			List<EE> states = new List<EE>
			{
				FullTypes.Sleep.Wake,
				FullTypes.Sleep.ActiveWake,
				FullTypes.Sleep.Paradoxical,
				FullTypes.Sleep.SWS1 | FullTypes.Sleep.SWS,
				FullTypes.Sleep.SWS2,
				FullTypes.Sleep.Artifact
			};

			IStatistics p = Context.Statistics[Types.Sleep];

			for (int i = 0; i < lbl.GetLength(0); i++)
            {
				for (int j = 0; j < lbl.GetLength(1); j++)
                {
					// Diagonal cells get ReportFormat.Undefined, which replaces the designer's
					// "XXX" text. For example, i=0, j=3 shows the count from states[0] to
					// states[3], while i=3, j=3 shows Undefined.
					if (i != j) 
						lbl[i,j].Text = ReportFormat.Count(p.Markers.TransitionCount(states[i],states[j]));
					else
						lbl[i,j].Text = ReportFormat.Undefined;
				}
			}
		}

		public IReportContext Context
		{
			get
			{
				return context;
			}
			set
			{
				context = value;
			}
		}

		#endregion

		private IReportContext context;
		private Detail detail;
		private System.ComponentModel.Container components = null;
		private Label lblTitle;
		private Label Transition_0_0;
		private Label Transition_0_1;
		private Label Transition_0_2;
		private Label lblState_0;
		private Label Transition_1_0;
		private Label Transition_1_1;
		private Label Transition_1_2;
		private Label lblState_1;
		private Label Transition_2_0;
		private Label Transition_2_1;
		private Label Transition_2_2;
		private Label lblState_2;
		private Label lblHeader_0;
		private Label lblHeader_1;
		private Label lblHeader_2;
		private Label lblHeader_3;
		private Line Line14;
		private Line Line15;
		private Line Line16;
		private Label Transition_0_3;
		private Label Transition_1_3;
		private Label Transition_2_3;
		private Label Transition_3_0;
		private Label Transition_3_1;
		private Label Transition_3_2;
		private Label Transition_3_3;
		private Label lblHeader_5;
		private Label Transition_4_5;
		private Label lblState_3;
		private Label Transition_4_0;
		private Label Transition_4_1;
		private Label Transition_4_2;
		private Label Transition_4_3;
		private Label Transition_0_5;
		private Label Transition_1_5;
		private Label Transition_2_5;
		private Label Transition_3_5;
		private Label lblHeader_4;
		private Label Transition_4_4;
		private Label Transition_0_4;
		private Label Transition_1_4;
		private Label Transition_2_4;
		private Label Transition_3_4;
		private Label Transition_5_5;
		private Label lblState_4;
		private Label Transition_5_0;
		private Label Transition_5_1;
		private Label Transition_5_2;
		private Label Transition_5_3;
		private Label Transition_5_4;

		public RodentSleepTransition2()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so the null check decides whether it
			// is disposed.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region ActiveReports Designer generated code

		/// <summary>
		/// Cells sit on a fixed grid in inches, with Left = 1.125 + 0.875 × column and Top = 0.4375
		/// + 0.25 × row. For example, Transition_3_2 is at Left 2.875 and Top 1.1875.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RodentSleepTransition2));
			this.detail = new DataDynamics.ActiveReports.Detail();
			this.lblTitle = new DataDynamics.ActiveReports.Label();
			this.Transition_0_0 = new DataDynamics.ActiveReports.Label();
			this.Transition_0_1 = new DataDynamics.ActiveReports.Label();
			this.Transition_0_2 = new DataDynamics.ActiveReports.Label();
			this.Transition_0_3 = new DataDynamics.ActiveReports.Label();
			this.lblState_0 = new DataDynamics.ActiveReports.Label();
			this.Transition_1_0 = new DataDynamics.ActiveReports.Label();
			this.Transition_1_1 = new DataDynamics.ActiveReports.Label();
			this.Transition_1_2 = new DataDynamics.ActiveReports.Label();
			this.Transition_1_3 = new DataDynamics.ActiveReports.Label();
			this.lblState_1 = new DataDynamics.ActiveReports.Label();
			this.Transition_2_0 = new DataDynamics.ActiveReports.Label();
			this.Transition_2_1 = new DataDynamics.ActiveReports.Label();
			this.Transition_2_2 = new DataDynamics.ActiveReports.Label();
			this.Transition_2_3 = new DataDynamics.ActiveReports.Label();
			this.lblState_2 = new DataDynamics.ActiveReports.Label();
			this.Transition_3_0 = new DataDynamics.ActiveReports.Label();
			this.Transition_3_1 = new DataDynamics.ActiveReports.Label();
			this.Transition_3_2 = new DataDynamics.ActiveReports.Label();
			this.Transition_3_3 = new DataDynamics.ActiveReports.Label();
			this.lblHeader_0 = new DataDynamics.ActiveReports.Label();
			this.lblHeader_1 = new DataDynamics.ActiveReports.Label();
			this.lblHeader_2 = new DataDynamics.ActiveReports.Label();
			this.lblHeader_3 = new DataDynamics.ActiveReports.Label();
			this.Line14 = new DataDynamics.ActiveReports.Line();
			this.Line15 = new DataDynamics.ActiveReports.Line();
			this.Line16 = new DataDynamics.ActiveReports.Line();
			this.lblHeader_5 = new DataDynamics.ActiveReports.Label();
			this.Transition_4_5 = new DataDynamics.ActiveReports.Label();
			this.lblState_3 = new DataDynamics.ActiveReports.Label();
			this.Transition_4_0 = new DataDynamics.ActiveReports.Label();
			this.Transition_4_1 = new DataDynamics.ActiveReports.Label();
			this.Transition_4_2 = new DataDynamics.ActiveReports.Label();
			this.Transition_4_3 = new DataDynamics.ActiveReports.Label();
			this.Transition_0_5 = new DataDynamics.ActiveReports.Label();
			this.Transition_1_5 = new DataDynamics.ActiveReports.Label();
			this.Transition_2_5 = new DataDynamics.ActiveReports.Label();
			this.Transition_3_5 = new DataDynamics.ActiveReports.Label();
			this.lblHeader_4 = new DataDynamics.ActiveReports.Label();
			this.Transition_4_4 = new DataDynamics.ActiveReports.Label();
			this.Transition_0_4 = new DataDynamics.ActiveReports.Label();
			this.Transition_1_4 = new DataDynamics.ActiveReports.Label();
			this.Transition_2_4 = new DataDynamics.ActiveReports.Label();
			this.Transition_3_4 = new DataDynamics.ActiveReports.Label();
			this.Transition_5_5 = new DataDynamics.ActiveReports.Label();
			this.lblState_4 = new DataDynamics.ActiveReports.Label();
			this.Transition_5_0 = new DataDynamics.ActiveReports.Label();
			this.Transition_5_1 = new DataDynamics.ActiveReports.Label();
			this.Transition_5_2 = new DataDynamics.ActiveReports.Label();
			this.Transition_5_3 = new DataDynamics.ActiveReports.Label();
			this.Transition_5_4 = new DataDynamics.ActiveReports.Label();
			((System.ComponentModel.ISupportInitialize)(this.lblTitle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState_0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState_3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState_4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.lblTitle,
            this.Transition_0_0,
            this.Transition_0_1,
            this.Transition_0_2,
            this.Transition_0_3,
            this.lblState_0,
            this.Transition_1_0,
            this.Transition_1_1,
            this.Transition_1_2,
            this.Transition_1_3,
            this.lblState_1,
            this.Transition_2_0,
            this.Transition_2_1,
            this.Transition_2_2,
            this.Transition_2_3,
            this.lblState_2,
            this.Transition_3_0,
            this.Transition_3_1,
            this.Transition_3_2,
            this.Transition_3_3,
            this.lblHeader_0,
            this.lblHeader_1,
            this.lblHeader_2,
            this.lblHeader_3,
            this.Line14,
            this.Line15,
            this.Line16,
            this.lblHeader_5,
            this.Transition_4_5,
            this.lblState_3,
            this.Transition_4_0,
            this.Transition_4_1,
            this.Transition_4_2,
            this.Transition_4_3,
            this.Transition_0_5,
            this.Transition_1_5,
            this.Transition_2_5,
            this.Transition_3_5,
            this.lblHeader_4,
            this.Transition_4_4,
            this.Transition_0_4,
            this.Transition_1_4,
            this.Transition_2_4,
            this.Transition_3_4,
            this.Transition_5_5,
            this.lblState_4,
            this.Transition_5_0,
            this.Transition_5_1,
            this.Transition_5_2,
            this.Transition_5_3,
            this.Transition_5_4});
			this.detail.Height = 1.895833F;
			this.detail.Name = "detail";
			this.detail.Format += new System.EventHandler(this.Detail_Format);
			// 
			// lblTitle
			// 
			this.lblTitle.Border.BottomColor = System.Drawing.Color.Black;
			this.lblTitle.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblTitle.Border.LeftColor = System.Drawing.Color.Black;
			this.lblTitle.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblTitle.Border.RightColor = System.Drawing.Color.Black;
			this.lblTitle.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblTitle.Border.TopColor = System.Drawing.Color.Black;
			this.lblTitle.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblTitle.Height = 0.1979167F;
			this.lblTitle.HyperLink = null;
			this.lblTitle.Left = 0.1875F;
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Style = "font-size: 7.5pt; font-weight: bold; ";
			this.lblTitle.Text = "Wake";
			this.lblTitle.Top = 0.4375F;
			this.lblTitle.Width = 0.85F;
			// 
			// Transition_0_0
			// 
			this.Transition_0_0.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_0_0.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_0.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_0_0.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_0.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_0_0.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_0.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_0_0.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_0.Height = 0.1875F;
			this.Transition_0_0.HyperLink = null;
			this.Transition_0_0.Left = 1.125F;
			this.Transition_0_0.Name = "Transition_0_0";
			this.Transition_0_0.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_0_0.Text = "XXX";
			this.Transition_0_0.Top = 0.4375F;
			this.Transition_0_0.Width = 0.8125F;
			// 
			// Transition_0_1
			// 
			this.Transition_0_1.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_0_1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_1.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_0_1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_1.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_0_1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_1.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_0_1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_1.Height = 0.1875F;
			this.Transition_0_1.HyperLink = null;
			this.Transition_0_1.Left = 2F;
			this.Transition_0_1.Name = "Transition_0_1";
			this.Transition_0_1.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_0_1.Text = "";
			this.Transition_0_1.Top = 0.4375F;
			this.Transition_0_1.Width = 0.8125F;
			// 
			// Transition_0_2
			// 
			this.Transition_0_2.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_0_2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_2.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_0_2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_2.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_0_2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_2.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_0_2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_2.Height = 0.1875F;
			this.Transition_0_2.HyperLink = null;
			this.Transition_0_2.Left = 2.875F;
			this.Transition_0_2.Name = "Transition_0_2";
			this.Transition_0_2.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_0_2.Text = "";
			this.Transition_0_2.Top = 0.4375F;
			this.Transition_0_2.Width = 0.8125F;
			// 
			// Transition_0_3
			// 
			this.Transition_0_3.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_0_3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_3.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_0_3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_3.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_0_3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_3.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_0_3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_3.Height = 0.1875F;
			this.Transition_0_3.HyperLink = null;
			this.Transition_0_3.Left = 3.75F;
			this.Transition_0_3.Name = "Transition_0_3";
			this.Transition_0_3.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_0_3.Text = "";
			this.Transition_0_3.Top = 0.4375F;
			this.Transition_0_3.Width = 0.8125F;
			// 
			// lblState_0
			// 
			this.lblState_0.Border.BottomColor = System.Drawing.Color.Black;
			this.lblState_0.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_0.Border.LeftColor = System.Drawing.Color.Black;
			this.lblState_0.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_0.Border.RightColor = System.Drawing.Color.Black;
			this.lblState_0.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_0.Border.TopColor = System.Drawing.Color.Black;
			this.lblState_0.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_0.Height = 0.1979167F;
			this.lblState_0.HyperLink = null;
			this.lblState_0.Left = 0.1875F;
			this.lblState_0.Name = "lblState_0";
			this.lblState_0.Style = "font-size: 7.5pt; font-weight: bold; ";
			this.lblState_0.Text = "Active Wake";
			this.lblState_0.Top = 0.6875F;
			this.lblState_0.Width = 0.85F;
			// 
			// Transition_1_0
			// 
			this.Transition_1_0.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_1_0.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_0.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_1_0.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_0.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_1_0.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_0.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_1_0.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_0.Height = 0.1875F;
			this.Transition_1_0.HyperLink = null;
			this.Transition_1_0.Left = 1.125F;
			this.Transition_1_0.Name = "Transition_1_0";
			this.Transition_1_0.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_1_0.Text = "";
			this.Transition_1_0.Top = 0.6875F;
			this.Transition_1_0.Width = 0.8125F;
			// 
			// Transition_1_1
			// 
			this.Transition_1_1.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_1_1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_1.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_1_1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_1.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_1_1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_1.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_1_1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_1.Height = 0.1875F;
			this.Transition_1_1.HyperLink = null;
			this.Transition_1_1.Left = 2F;
			this.Transition_1_1.Name = "Transition_1_1";
			this.Transition_1_1.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_1_1.Text = "XXX";
			this.Transition_1_1.Top = 0.6875F;
			this.Transition_1_1.Width = 0.8125F;
			// 
			// Transition_1_2
			// 
			this.Transition_1_2.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_1_2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_2.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_1_2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_2.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_1_2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_2.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_1_2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_2.Height = 0.1875F;
			this.Transition_1_2.HyperLink = null;
			this.Transition_1_2.Left = 2.875F;
			this.Transition_1_2.Name = "Transition_1_2";
			this.Transition_1_2.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_1_2.Text = "";
			this.Transition_1_2.Top = 0.6875F;
			this.Transition_1_2.Width = 0.8125F;
			// 
			// Transition_1_3
			// 
			this.Transition_1_3.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_1_3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_3.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_1_3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_3.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_1_3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_3.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_1_3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_3.Height = 0.1875F;
			this.Transition_1_3.HyperLink = null;
			this.Transition_1_3.Left = 3.75F;
			this.Transition_1_3.Name = "Transition_1_3";
			this.Transition_1_3.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_1_3.Text = "";
			this.Transition_1_3.Top = 0.6875F;
			this.Transition_1_3.Width = 0.8125F;
			// 
			// lblState_1
			// 
			this.lblState_1.Border.BottomColor = System.Drawing.Color.Black;
			this.lblState_1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_1.Border.LeftColor = System.Drawing.Color.Black;
			this.lblState_1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_1.Border.RightColor = System.Drawing.Color.Black;
			this.lblState_1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_1.Border.TopColor = System.Drawing.Color.Black;
			this.lblState_1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_1.Height = 0.1979167F;
			this.lblState_1.HyperLink = null;
			this.lblState_1.Left = 0.1875F;
			this.lblState_1.Name = "lblState_1";
			this.lblState_1.Style = "font-size: 7.5pt; font-weight: bold; ";
			this.lblState_1.Text = "Paradoxical";
			this.lblState_1.Top = 0.9375F;
			this.lblState_1.Width = 0.85F;
			// 
			// Transition_2_0
			// 
			this.Transition_2_0.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_2_0.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_0.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_2_0.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_0.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_2_0.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_0.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_2_0.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_0.Height = 0.1875F;
			this.Transition_2_0.HyperLink = null;
			this.Transition_2_0.Left = 1.125F;
			this.Transition_2_0.Name = "Transition_2_0";
			this.Transition_2_0.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_2_0.Text = "";
			this.Transition_2_0.Top = 0.9375F;
			this.Transition_2_0.Width = 0.8125F;
			// 
			// Transition_2_1
			// 
			this.Transition_2_1.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_2_1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_1.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_2_1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_1.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_2_1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_1.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_2_1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_1.Height = 0.1875F;
			this.Transition_2_1.HyperLink = null;
			this.Transition_2_1.Left = 2F;
			this.Transition_2_1.Name = "Transition_2_1";
			this.Transition_2_1.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_2_1.Text = "";
			this.Transition_2_1.Top = 0.9375F;
			this.Transition_2_1.Width = 0.8125F;
			// 
			// Transition_2_2
			// 
			this.Transition_2_2.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_2_2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_2.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_2_2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_2.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_2_2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_2.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_2_2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_2.Height = 0.1875F;
			this.Transition_2_2.HyperLink = null;
			this.Transition_2_2.Left = 2.875F;
			this.Transition_2_2.Name = "Transition_2_2";
			this.Transition_2_2.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_2_2.Text = "XXX";
			this.Transition_2_2.Top = 0.9375F;
			this.Transition_2_2.Width = 0.8125F;
			// 
			// Transition_2_3
			// 
			this.Transition_2_3.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_2_3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_3.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_2_3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_3.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_2_3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_3.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_2_3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_3.Height = 0.1875F;
			this.Transition_2_3.HyperLink = null;
			this.Transition_2_3.Left = 3.75F;
			this.Transition_2_3.Name = "Transition_2_3";
			this.Transition_2_3.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_2_3.Text = "";
			this.Transition_2_3.Top = 0.9375F;
			this.Transition_2_3.Width = 0.8125F;
			// 
			// lblState_2
			// 
			this.lblState_2.Border.BottomColor = System.Drawing.Color.Black;
			this.lblState_2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_2.Border.LeftColor = System.Drawing.Color.Black;
			this.lblState_2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_2.Border.RightColor = System.Drawing.Color.Black;
			this.lblState_2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_2.Border.TopColor = System.Drawing.Color.Black;
			this.lblState_2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_2.Height = 0.1979167F;
			this.lblState_2.HyperLink = null;
			this.lblState_2.Left = 0.1875F;
			this.lblState_2.Name = "lblState_2";
			this.lblState_2.Style = "font-size: 7.5pt; font-weight: bold; ";
			this.lblState_2.Text = "SW SR1+SR2";
			this.lblState_2.Top = 1.1875F;
			this.lblState_2.Width = 0.85F;
			// 
			// Transition_3_0
			// 
			this.Transition_3_0.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_3_0.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_0.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_3_0.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_0.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_3_0.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_0.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_3_0.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_0.Height = 0.1875F;
			this.Transition_3_0.HyperLink = null;
			this.Transition_3_0.Left = 1.125F;
			this.Transition_3_0.Name = "Transition_3_0";
			this.Transition_3_0.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_3_0.Text = "";
			this.Transition_3_0.Top = 1.1875F;
			this.Transition_3_0.Width = 0.8125F;
			// 
			// Transition_3_1
			// 
			this.Transition_3_1.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_3_1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_1.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_3_1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_1.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_3_1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_1.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_3_1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_1.Height = 0.1875F;
			this.Transition_3_1.HyperLink = null;
			this.Transition_3_1.Left = 2F;
			this.Transition_3_1.Name = "Transition_3_1";
			this.Transition_3_1.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_3_1.Text = "";
			this.Transition_3_1.Top = 1.1875F;
			this.Transition_3_1.Width = 0.8125F;
			// 
			// Transition_3_2
			// 
			this.Transition_3_2.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_3_2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_2.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_3_2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_2.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_3_2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_2.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_3_2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_2.Height = 0.1875F;
			this.Transition_3_2.HyperLink = null;
			this.Transition_3_2.Left = 2.875F;
			this.Transition_3_2.Name = "Transition_3_2";
			this.Transition_3_2.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_3_2.Text = "";
			this.Transition_3_2.Top = 1.1875F;
			this.Transition_3_2.Width = 0.8125F;
			// 
			// Transition_3_3
			// 
			this.Transition_3_3.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_3_3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_3.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_3_3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_3.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_3_3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_3.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_3_3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_3.Height = 0.1875F;
			this.Transition_3_3.HyperLink = null;
			this.Transition_3_3.Left = 3.75F;
			this.Transition_3_3.Name = "Transition_3_3";
			this.Transition_3_3.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_3_3.Text = "XXX";
			this.Transition_3_3.Top = 1.1875F;
			this.Transition_3_3.Width = 0.8125F;
			// 
			// lblHeader_0
			// 
			this.lblHeader_0.Border.BottomColor = System.Drawing.Color.Black;
			this.lblHeader_0.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_0.Border.LeftColor = System.Drawing.Color.Black;
			this.lblHeader_0.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_0.Border.RightColor = System.Drawing.Color.Black;
			this.lblHeader_0.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_0.Border.TopColor = System.Drawing.Color.Black;
			this.lblHeader_0.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_0.Height = 0.1875F;
			this.lblHeader_0.HyperLink = null;
			this.lblHeader_0.Left = 1.125F;
			this.lblHeader_0.Name = "lblHeader_0";
			this.lblHeader_0.Style = "font-size: 7.5pt; text-align: center; font-weight: bold; ";
			this.lblHeader_0.Text = "Wake";
			this.lblHeader_0.Top = 0.1875F;
			this.lblHeader_0.Width = 0.8125F;
			// 
			// lblHeader_1
			// 
			this.lblHeader_1.Border.BottomColor = System.Drawing.Color.Black;
			this.lblHeader_1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_1.Border.LeftColor = System.Drawing.Color.Black;
			this.lblHeader_1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_1.Border.RightColor = System.Drawing.Color.Black;
			this.lblHeader_1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_1.Border.TopColor = System.Drawing.Color.Black;
			this.lblHeader_1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_1.Height = 0.1875F;
			this.lblHeader_1.HyperLink = null;
			this.lblHeader_1.Left = 2F;
			this.lblHeader_1.Name = "lblHeader_1";
			this.lblHeader_1.Style = "font-size: 7.5pt; text-align: center; font-weight: bold; ";
			this.lblHeader_1.Text = "Active Wake";
			this.lblHeader_1.Top = 0.1875F;
			this.lblHeader_1.Width = 0.8125F;
			// 
			// lblHeader_2
			// 
			this.lblHeader_2.Border.BottomColor = System.Drawing.Color.Black;
			this.lblHeader_2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_2.Border.LeftColor = System.Drawing.Color.Black;
			this.lblHeader_2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_2.Border.RightColor = System.Drawing.Color.Black;
			this.lblHeader_2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_2.Border.TopColor = System.Drawing.Color.Black;
			this.lblHeader_2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_2.Height = 0.1875F;
			this.lblHeader_2.HyperLink = null;
			this.lblHeader_2.Left = 2.875F;
			this.lblHeader_2.Name = "lblHeader_2";
			this.lblHeader_2.Style = "font-size: 7.5pt; text-align: center; font-weight: bold; ";
			this.lblHeader_2.Text = "Paradoxical";
			this.lblHeader_2.Top = 0.1875F;
			this.lblHeader_2.Width = 0.8125F;
			// 
			// lblHeader_3
			// 
			this.lblHeader_3.Border.BottomColor = System.Drawing.Color.Black;
			this.lblHeader_3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_3.Border.LeftColor = System.Drawing.Color.Black;
			this.lblHeader_3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_3.Border.RightColor = System.Drawing.Color.Black;
			this.lblHeader_3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_3.Border.TopColor = System.Drawing.Color.Black;
			this.lblHeader_3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_3.Height = 0.1875F;
			this.lblHeader_3.HyperLink = null;
			this.lblHeader_3.Left = 3.75F;
			this.lblHeader_3.Name = "lblHeader_3";
			this.lblHeader_3.Style = "font-size: 7.5pt; text-align: center; font-weight: bold; ";
			this.lblHeader_3.Text = "SW SR1+SR2";
			this.lblHeader_3.Top = 0.1875F;
			this.lblHeader_3.Width = 0.8125F;
			// 
			// Line14
			// 
			this.Line14.Border.BottomColor = System.Drawing.Color.Black;
			this.Line14.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line14.Border.LeftColor = System.Drawing.Color.Black;
			this.Line14.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line14.Border.RightColor = System.Drawing.Color.Black;
			this.Line14.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line14.Border.TopColor = System.Drawing.Color.Black;
			this.Line14.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line14.Height = 0F;
			this.Line14.Left = 0.0625F;
			this.Line14.LineColor = System.Drawing.Color.LightGray;
			this.Line14.LineWeight = 1F;
			this.Line14.Name = "Line14";
			this.Line14.Top = 0.375F;
			this.Line14.Width = 6.3125F;
			this.Line14.X1 = 0.0625F;
			this.Line14.X2 = 6.375F;
			this.Line14.Y1 = 0.375F;
			this.Line14.Y2 = 0.375F;
			// 
			// Line15
			// 
			this.Line15.Border.BottomColor = System.Drawing.Color.Black;
			this.Line15.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line15.Border.LeftColor = System.Drawing.Color.Black;
			this.Line15.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line15.Border.RightColor = System.Drawing.Color.Black;
			this.Line15.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line15.Border.TopColor = System.Drawing.Color.Black;
			this.Line15.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line15.Height = 1.6875F;
			this.Line15.Left = 1.0625F;
			this.Line15.LineColor = System.Drawing.Color.LightGray;
			this.Line15.LineWeight = 1F;
			this.Line15.Name = "Line15";
			this.Line15.Top = 0.1875F;
			this.Line15.Width = 0F;
			this.Line15.X1 = 1.0625F;
			this.Line15.X2 = 1.0625F;
			this.Line15.Y1 = 0.1875F;
			this.Line15.Y2 = 1.875F;
			// 
			// Line16
			// 
			this.Line16.Border.BottomColor = System.Drawing.Color.Black;
			this.Line16.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line16.Border.LeftColor = System.Drawing.Color.Black;
			this.Line16.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line16.Border.RightColor = System.Drawing.Color.Black;
			this.Line16.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line16.Border.TopColor = System.Drawing.Color.Black;
			this.Line16.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Line16.Height = 0F;
			this.Line16.Left = 0.0625F;
			this.Line16.LineColor = System.Drawing.Color.LightGray;
			this.Line16.LineWeight = 1F;
			this.Line16.Name = "Line16";
			this.Line16.Top = 1.875F;
			this.Line16.Width = 6.3125F;
			this.Line16.X1 = 0.0625F;
			this.Line16.X2 = 6.375F;
			this.Line16.Y1 = 1.875F;
			this.Line16.Y2 = 1.875F;
			// 
			// lblHeader_5
			// 
			this.lblHeader_5.Border.BottomColor = System.Drawing.Color.Black;
			this.lblHeader_5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_5.Border.LeftColor = System.Drawing.Color.Black;
			this.lblHeader_5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_5.Border.RightColor = System.Drawing.Color.Black;
			this.lblHeader_5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_5.Border.TopColor = System.Drawing.Color.Black;
			this.lblHeader_5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_5.Height = 0.1875F;
			this.lblHeader_5.HyperLink = null;
			this.lblHeader_5.Left = 5.5F;
			this.lblHeader_5.Name = "lblHeader_5";
			this.lblHeader_5.Style = "font-size: 7.5pt; text-align: center; font-weight: bold; ";
			this.lblHeader_5.Text = "Artifact";
			this.lblHeader_5.Top = 0.1875F;
			this.lblHeader_5.Width = 0.8125F;
			// 
			// Transition_4_5
			// 
			this.Transition_4_5.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_4_5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_5.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_4_5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_5.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_4_5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_5.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_4_5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_5.Height = 0.1875F;
			this.Transition_4_5.HyperLink = null;
			this.Transition_4_5.Left = 5.5F;
			this.Transition_4_5.Name = "Transition_4_5";
			this.Transition_4_5.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_4_5.Text = "";
			this.Transition_4_5.Top = 1.4375F;
			this.Transition_4_5.Width = 0.8125F;
			// 
			// lblState_3
			// 
			this.lblState_3.Border.BottomColor = System.Drawing.Color.Black;
			this.lblState_3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_3.Border.LeftColor = System.Drawing.Color.Black;
			this.lblState_3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_3.Border.RightColor = System.Drawing.Color.Black;
			this.lblState_3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_3.Border.TopColor = System.Drawing.Color.Black;
			this.lblState_3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_3.Height = 0.1875F;
			this.lblState_3.HyperLink = null;
			this.lblState_3.Left = 0.1875F;
			this.lblState_3.Name = "lblState_3";
			this.lblState_3.Style = "font-size: 7.5pt; font-weight: bold; ";
			this.lblState_3.Text = "Trans";
			this.lblState_3.Top = 1.4375F;
			this.lblState_3.Width = 0.875F;
			// 
			// Transition_4_0
			// 
			this.Transition_4_0.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_4_0.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_0.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_4_0.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_0.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_4_0.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_0.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_4_0.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_0.Height = 0.1875F;
			this.Transition_4_0.HyperLink = null;
			this.Transition_4_0.Left = 1.125F;
			this.Transition_4_0.Name = "Transition_4_0";
			this.Transition_4_0.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_4_0.Text = "";
			this.Transition_4_0.Top = 1.4375F;
			this.Transition_4_0.Width = 0.8125F;
			// 
			// Transition_4_1
			// 
			this.Transition_4_1.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_4_1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_1.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_4_1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_1.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_4_1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_1.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_4_1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_1.Height = 0.1875F;
			this.Transition_4_1.HyperLink = null;
			this.Transition_4_1.Left = 2F;
			this.Transition_4_1.Name = "Transition_4_1";
			this.Transition_4_1.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_4_1.Text = "";
			this.Transition_4_1.Top = 1.4375F;
			this.Transition_4_1.Width = 0.8125F;
			// 
			// Transition_4_2
			// 
			this.Transition_4_2.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_4_2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_2.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_4_2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_2.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_4_2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_2.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_4_2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_2.Height = 0.1875F;
			this.Transition_4_2.HyperLink = null;
			this.Transition_4_2.Left = 2.875F;
			this.Transition_4_2.Name = "Transition_4_2";
			this.Transition_4_2.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_4_2.Text = "";
			this.Transition_4_2.Top = 1.4375F;
			this.Transition_4_2.Width = 0.8125F;
			// 
			// Transition_4_3
			// 
			this.Transition_4_3.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_4_3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_3.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_4_3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_3.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_4_3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_3.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_4_3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_3.Height = 0.1875F;
			this.Transition_4_3.HyperLink = null;
			this.Transition_4_3.Left = 3.75F;
			this.Transition_4_3.Name = "Transition_4_3";
			this.Transition_4_3.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_4_3.Text = "";
			this.Transition_4_3.Top = 1.4375F;
			this.Transition_4_3.Width = 0.8125F;
			// 
			// Transition_0_5
			// 
			this.Transition_0_5.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_0_5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_5.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_0_5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_5.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_0_5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_5.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_0_5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_5.Height = 0.1875F;
			this.Transition_0_5.HyperLink = null;
			this.Transition_0_5.Left = 5.5F;
			this.Transition_0_5.Name = "Transition_0_5";
			this.Transition_0_5.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_0_5.Text = "";
			this.Transition_0_5.Top = 0.4375F;
			this.Transition_0_5.Width = 0.8125F;
			// 
			// Transition_1_5
			// 
			this.Transition_1_5.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_1_5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_5.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_1_5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_5.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_1_5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_5.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_1_5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_5.Height = 0.1875F;
			this.Transition_1_5.HyperLink = null;
			this.Transition_1_5.Left = 5.5F;
			this.Transition_1_5.Name = "Transition_1_5";
			this.Transition_1_5.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_1_5.Text = "";
			this.Transition_1_5.Top = 0.6875F;
			this.Transition_1_5.Width = 0.8125F;
			// 
			// Transition_2_5
			// 
			this.Transition_2_5.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_2_5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_5.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_2_5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_5.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_2_5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_5.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_2_5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_5.Height = 0.1875F;
			this.Transition_2_5.HyperLink = null;
			this.Transition_2_5.Left = 5.5F;
			this.Transition_2_5.Name = "Transition_2_5";
			this.Transition_2_5.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_2_5.Text = "";
			this.Transition_2_5.Top = 0.9375F;
			this.Transition_2_5.Width = 0.8125F;
			// 
			// Transition_3_5
			// 
			this.Transition_3_5.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_3_5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_5.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_3_5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_5.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_3_5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_5.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_3_5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_5.Height = 0.1875F;
			this.Transition_3_5.HyperLink = null;
			this.Transition_3_5.Left = 5.5F;
			this.Transition_3_5.Name = "Transition_3_5";
			this.Transition_3_5.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_3_5.Text = "";
			this.Transition_3_5.Top = 1.1875F;
			this.Transition_3_5.Width = 0.8125F;
			// 
			// lblHeader_4
			// 
			this.lblHeader_4.Border.BottomColor = System.Drawing.Color.Black;
			this.lblHeader_4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_4.Border.LeftColor = System.Drawing.Color.Black;
			this.lblHeader_4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_4.Border.RightColor = System.Drawing.Color.Black;
			this.lblHeader_4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_4.Border.TopColor = System.Drawing.Color.Black;
			this.lblHeader_4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblHeader_4.Height = 0.1875F;
			this.lblHeader_4.HyperLink = null;
			this.lblHeader_4.Left = 4.625F;
			this.lblHeader_4.Name = "lblHeader_4";
			this.lblHeader_4.Style = "font-size: 7.5pt; text-align: center; font-weight: bold; ";
			this.lblHeader_4.Text = "Trans";
			this.lblHeader_4.Top = 0.1875F;
			this.lblHeader_4.Width = 0.8125F;
			// 
			// Transition_4_4
			// 
			this.Transition_4_4.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_4_4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_4.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_4_4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_4.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_4_4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_4.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_4_4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_4_4.Height = 0.1875F;
			this.Transition_4_4.HyperLink = null;
			this.Transition_4_4.Left = 4.625F;
			this.Transition_4_4.Name = "Transition_4_4";
			this.Transition_4_4.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_4_4.Text = "XXX";
			this.Transition_4_4.Top = 1.4375F;
			this.Transition_4_4.Width = 0.8125F;
			// 
			// Transition_0_4
			// 
			this.Transition_0_4.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_0_4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_4.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_0_4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_4.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_0_4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_4.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_0_4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_0_4.Height = 0.1875F;
			this.Transition_0_4.HyperLink = null;
			this.Transition_0_4.Left = 4.625F;
			this.Transition_0_4.Name = "Transition_0_4";
			this.Transition_0_4.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_0_4.Text = "";
			this.Transition_0_4.Top = 0.4375F;
			this.Transition_0_4.Width = 0.8125F;
			// 
			// Transition_1_4
			// 
			this.Transition_1_4.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_1_4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_4.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_1_4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_4.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_1_4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_4.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_1_4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_1_4.Height = 0.1875F;
			this.Transition_1_4.HyperLink = null;
			this.Transition_1_4.Left = 4.625F;
			this.Transition_1_4.Name = "Transition_1_4";
			this.Transition_1_4.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_1_4.Text = "";
			this.Transition_1_4.Top = 0.6875F;
			this.Transition_1_4.Width = 0.8125F;
			// 
			// Transition_2_4
			// 
			this.Transition_2_4.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_2_4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_4.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_2_4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_4.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_2_4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_4.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_2_4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_2_4.Height = 0.1875F;
			this.Transition_2_4.HyperLink = null;
			this.Transition_2_4.Left = 4.625F;
			this.Transition_2_4.Name = "Transition_2_4";
			this.Transition_2_4.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_2_4.Text = "";
			this.Transition_2_4.Top = 0.9375F;
			this.Transition_2_4.Width = 0.8125F;
			// 
			// Transition_3_4
			// 
			this.Transition_3_4.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_3_4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_4.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_3_4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_4.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_3_4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_4.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_3_4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_3_4.Height = 0.1875F;
			this.Transition_3_4.HyperLink = null;
			this.Transition_3_4.Left = 4.625F;
			this.Transition_3_4.Name = "Transition_3_4";
			this.Transition_3_4.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_3_4.Text = "";
			this.Transition_3_4.Top = 1.1875F;
			this.Transition_3_4.Width = 0.8125F;
			// 
			// Transition_5_5
			// 
			this.Transition_5_5.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_5_5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_5.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_5_5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_5.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_5_5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_5.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_5_5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_5.Height = 0.1875F;
			this.Transition_5_5.HyperLink = null;
			this.Transition_5_5.Left = 5.5F;
			this.Transition_5_5.Name = "Transition_5_5";
			this.Transition_5_5.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_5_5.Text = "XXX";
			this.Transition_5_5.Top = 1.6875F;
			this.Transition_5_5.Width = 0.8125F;
			// 
			// lblState_4
			// 
			this.lblState_4.Border.BottomColor = System.Drawing.Color.Black;
			this.lblState_4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_4.Border.LeftColor = System.Drawing.Color.Black;
			this.lblState_4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_4.Border.RightColor = System.Drawing.Color.Black;
			this.lblState_4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_4.Border.TopColor = System.Drawing.Color.Black;
			this.lblState_4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.lblState_4.Height = 0.1875F;
			this.lblState_4.HyperLink = null;
			this.lblState_4.Left = 0.1875F;
			this.lblState_4.Name = "lblState_4";
			this.lblState_4.Style = "font-size: 7.5pt; font-weight: bold; ";
			this.lblState_4.Text = "Artifact";
			this.lblState_4.Top = 1.6875F;
			this.lblState_4.Width = 0.875F;
			// 
			// Transition_5_0
			// 
			this.Transition_5_0.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_5_0.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_0.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_5_0.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_0.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_5_0.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_0.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_5_0.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_0.Height = 0.1875F;
			this.Transition_5_0.HyperLink = null;
			this.Transition_5_0.Left = 1.125F;
			this.Transition_5_0.Name = "Transition_5_0";
			this.Transition_5_0.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_5_0.Text = "";
			this.Transition_5_0.Top = 1.6875F;
			this.Transition_5_0.Width = 0.8125F;
			// 
			// Transition_5_1
			// 
			this.Transition_5_1.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_5_1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_1.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_5_1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_1.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_5_1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_1.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_5_1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_1.Height = 0.1875F;
			this.Transition_5_1.HyperLink = null;
			this.Transition_5_1.Left = 2F;
			this.Transition_5_1.Name = "Transition_5_1";
			this.Transition_5_1.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_5_1.Text = "";
			this.Transition_5_1.Top = 1.6875F;
			this.Transition_5_1.Width = 0.8125F;
			// 
			// Transition_5_2
			// 
			this.Transition_5_2.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_5_2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_2.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_5_2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_2.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_5_2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_2.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_5_2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_2.Height = 0.1875F;
			this.Transition_5_2.HyperLink = null;
			this.Transition_5_2.Left = 2.875F;
			this.Transition_5_2.Name = "Transition_5_2";
			this.Transition_5_2.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_5_2.Text = "";
			this.Transition_5_2.Top = 1.6875F;
			this.Transition_5_2.Width = 0.8125F;
			// 
			// Transition_5_3
			// 
			this.Transition_5_3.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_5_3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_3.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_5_3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_3.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_5_3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_3.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_5_3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_3.Height = 0.1875F;
			this.Transition_5_3.HyperLink = null;
			this.Transition_5_3.Left = 3.75F;
			this.Transition_5_3.Name = "Transition_5_3";
			this.Transition_5_3.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_5_3.Text = "";
			this.Transition_5_3.Top = 1.6875F;
			this.Transition_5_3.Width = 0.8125F;
			// 
			// Transition_5_4
			// 
			this.Transition_5_4.Border.BottomColor = System.Drawing.Color.Black;
			this.Transition_5_4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_4.Border.LeftColor = System.Drawing.Color.Black;
			this.Transition_5_4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_4.Border.RightColor = System.Drawing.Color.Black;
			this.Transition_5_4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_4.Border.TopColor = System.Drawing.Color.Black;
			this.Transition_5_4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.Transition_5_4.Height = 0.1875F;
			this.Transition_5_4.HyperLink = null;
			this.Transition_5_4.Left = 4.625F;
			this.Transition_5_4.Name = "Transition_5_4";
			this.Transition_5_4.Style = "font-size: 7.5pt; text-align: center; ";
			this.Transition_5_4.Text = "";
			this.Transition_5_4.Top = 1.6875F;
			this.Transition_5_4.Width = 0.8125F;
			// 
			// RodentSleepTransition2
			// 
			this.MasterReport = false;
			this.PageSettings.PaperHeight = 11F;
			this.PageSettings.PaperWidth = 8.5F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 7.5pt; text-align: center; ", "xrcontrol"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 7.5pt; font-weight: bold; ", "bv-tableheading", "xrcontrol"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 7.5pt; text-align: center; font-weight: bold; ", "bv-trans", "xrcontrol"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 7.5pt; ", "bv-statetitle", "xrcontrol"));
			((System.ComponentModel.ISupportInitialize)(this.lblTitle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState_0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState_3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeader_4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_4_4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_0_4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_1_4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_2_4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_3_4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState_4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Transition_5_4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion
	}
}
