/*
 * Renders a 6×6 matrix of sleep-stage transition counts as one report section. The constructor
 * builds the layout and wires Detail_Format to the detail section's Format event. Context must be
 * set before the section formats, because Detail_Format reads the workspace and the merged
 * sleep-marker statistics from it. Rows and columns both run ActiveWake, Wake, REM, N1, N2, N3.
 * Each off-diagonal cell shows TransitionCount for its row stage and column stage, formatted by
 * ReportFormat.Count.
 */
namespace BraneRix.LargeAnimals.Reports
{
    using System;


    using System.Linq;





    using System.Collections.Generic;



    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using ReportFormat = BraneRix.ComponentModel.ReportFormat;
    using BraneRix.SignalProcessing;
        using BraneRix.ReportEngine;

    /// <summary>
    /// Report part hosted through IReportPart. Every cell position is fixed in inches by the
    /// designer code, and field names do not follow grid position, so use Left and Top to locate a
    /// cell.
    /// </summary>
    public class LargeAnimalSleepTransitionReportPart : DataDynamics.ActiveReports.ActiveReport3, IReportPart
    {
        /// <summary>
        /// Backing field for Context; it stays null until the host assigns it.
        /// </summary>
        IReportContext context;

     public LargeAnimalSleepTransitionReportPart() : base()
        {
            // Creates the controls and subscribes Detail_Format; without this call every control
            // field below stays null.
            InitializeComponent();
        }

    /// <summary>
    /// Always false, so this part is not tied to the next one on a page; the detail section itself
    /// has KeepTogether set.
    /// </summary>
    public bool KeepWithNext
    {
        get
        {
            return false;
        }
    }

     
        /// <summary>
        /// Runs each time the detail section formats. Context is dereferenced with no null check,
        /// so it must already be assigned. When the workspace is null or not loaded, no text is set
        /// and the cells keep the text applied from resources.
        /// </summary>
        void Detail_Format(object sender, System.EventArgs eArgs)

        {
            



            if (Context.Workspace != null && Context.Workspace.IsLoaded)
            {
                // One statistics object serves all 30 lookups below.
                var Stats = Context.Statistics.Markers[Types.Sleep].Merged;

                // Row ActiveWake at Top 0.25; columns Wake, REM, N1, N2, N3 run from Left 2.25 to
                // 5.5 in steps of 0.8125. The diagonal cell Sleep00 is not written.
                Sleep01.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.ActiveWake, FullTypes.Sleep.Wake));
                Sleep11.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.ActiveWake, FullTypes.Sleep.REM));
                Sleep21.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.ActiveWake, FullTypes.Sleep.N1));
                Sleep31.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.ActiveWake, FullTypes.Sleep.N2));
                Sleep41.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.ActiveWake, FullTypes.Sleep.N3));


                // Row Wake at Top 0.4375; Sleep25 sits in the ActiveWake column at Left 1.4375,
                // and the diagonal cell Sleep10 is skipped.
                Sleep25.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.Wake, FullTypes.Sleep.ActiveWake));
                Sleep15.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.Wake, FullTypes.Sleep.REM));
                Sleep35.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.Wake, FullTypes.Sleep.N1));
                Sleep45.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.Wake, FullTypes.Sleep.N2));
                Sleep55.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.Wake, FullTypes.Sleep.N3));


                // Row REM; the diagonal cell Sleep20 is skipped.
                Sleep02.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.REM, FullTypes.Sleep.ActiveWake));
                Sleep12.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.REM, FullTypes.Sleep.Wake));
                Sleep32.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.REM, FullTypes.Sleep.N1));
                Sleep42.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.REM, FullTypes.Sleep.N2));
                Sleep52.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.REM, FullTypes.Sleep.N3));


                // Row N1. Example: Sleep23 at Left 3.0625 = 1.4375 + 2×0.8125 is column 2 (REM),
                // and Top 0.8125 = 0.25 + 3×0.1875 is row 3 (N1), matching N1 to REM.
                Sleep03.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N1, FullTypes.Sleep.ActiveWake));
                Sleep13.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N1, FullTypes.Sleep.Wake));
                Sleep23.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N1, FullTypes.Sleep.REM));
                Sleep43.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N1, FullTypes.Sleep.N2));
                Sleep53.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N1, FullTypes.Sleep.N3));



                // Row N2; the diagonal cell Sleep40 is skipped.
                Sleep04.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N2, FullTypes.Sleep.ActiveWake));
                Sleep14.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N2, FullTypes.Sleep.Wake));
                Sleep24.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N2, FullTypes.Sleep.REM));
                Sleep34.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N2, FullTypes.Sleep.N1));
                Sleep54.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N2, FullTypes.Sleep.N3));


                // Row N3. The x suffix keeps these names apart from Sleep15, Sleep25, Sleep35 and
                // Sleep45 in the Wake row; the diagonal cell Sleep50 is skipped.
                Sleep05.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N3, FullTypes.Sleep.ActiveWake));
                Sleep15x.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N3, FullTypes.Sleep.Wake));
                Sleep25x.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N3, FullTypes.Sleep.REM));
                Sleep35x.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N3, FullTypes.Sleep.N1));
                Sleep45x.Text = ReportFormat.Count(Stats.TransitionCount(FullTypes.Sleep.N3, FullTypes.Sleep.N2));
            }
        }

        /// <summary>
        /// Host-supplied context holding the workspace and statistics that Detail_Format reads; the
        /// setter stores any value as given.
        /// </summary>
        public IReportContext Context
        {
            get
            {
                return context;
            }

            set
            {
                this.context = value;
            }
        }

      /// <summary>
      /// When disposing is true, releases the components container if one exists, then lets the
      /// base report dispose its own state.
      /// </summary>
      protected override void Dispose(bool disposing) {
            if (disposing && components != null)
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



      private void InitializeComponent() {

          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LargeAnimalSleepTransitionReportPart));
          this.Label01 = new DataDynamics.ActiveReports.Label();

          this.Label11 = new DataDynamics.ActiveReports.Label();

          this.Label21 = new DataDynamics.ActiveReports.Label();

          this.Label31 = new DataDynamics.ActiveReports.Label();

          this.Label41 = new DataDynamics.ActiveReports.Label();

          this.Label51 = new DataDynamics.ActiveReports.Label();

          this.Label15x = new DataDynamics.ActiveReports.Label();

          this.Label25x = new DataDynamics.ActiveReports.Label();

          this.Label35x = new DataDynamics.ActiveReports.Label();

          this.Label45x = new DataDynamics.ActiveReports.Label();

          this.Label55x = new DataDynamics.ActiveReports.Label();

          this.Sleep01 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep10 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep12 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep13 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep14 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep15x = new DataDynamics.ActiveReports.TextBox();

          this.Sleep11 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep15 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep20 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep23 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep24 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep25x = new DataDynamics.ActiveReports.TextBox();

          this.Sleep21 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep35 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep32 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep30 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep34 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep35x = new DataDynamics.ActiveReports.TextBox();

          this.Sleep31 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep45 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep42 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep43 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep40 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep45x = new DataDynamics.ActiveReports.TextBox();

          this.Sleep41 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep55 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep52 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep53 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep54 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep50 = new DataDynamics.ActiveReports.TextBox();

          this.detail = new DataDynamics.ActiveReports.Detail();

          this.line2 = new DataDynamics.ActiveReports.Line();

          this.line3 = new DataDynamics.ActiveReports.Line();

          this.field1 = new DataDynamics.ActiveReports.Field();

          this.field2 = new DataDynamics.ActiveReports.Field();

          this.Sleep00 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep25 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep02 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep03 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep04 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep05 = new DataDynamics.ActiveReports.TextBox();

          this.Sleep05x = new DataDynamics.ActiveReports.Label();

          this.line4 = new DataDynamics.ActiveReports.Line();

          ((System.ComponentModel.ISupportInitialize)(this.Label01)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label11)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label21)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label31)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label41)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label51)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label15x)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label25x)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label35x)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label45x)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label55x)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep01)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep10)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep12)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep13)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep14)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep15x)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep11)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep15)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep20)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep23)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep24)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep25x)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep21)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep35)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep32)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep30)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep34)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep35x)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep31)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep45)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep42)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep43)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep40)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep45x)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep41)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep55)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep52)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep53)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep54)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep50)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep00)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep25)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep02)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep03)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep04)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep05)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep05x)).BeginInit();

          ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

          // 
          // Label01
          // 
          this.Label01.Border.BottomColor = System.Drawing.Color.Black;

          this.Label01.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label01.Border.LeftColor = System.Drawing.Color.Black;

          this.Label01.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label01.Border.RightColor = System.Drawing.Color.Black;

          this.Label01.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label01.Border.TopColor = System.Drawing.Color.Black;

          this.Label01.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label01.Height = 0.1875F;

          this.Label01.HyperLink = null;

          this.Label01.Left = 0.25F;

          this.Label01.MultiLine = false;

          this.Label01.Name = "Label01";

          resources.ApplyResources(this.Label01, "Label01");

          this.Label01.Top = 0.25F;

          this.Label01.Width = 1.1875F;

          // 
          // Label11
          // 
          this.Label11.Border.BottomColor = System.Drawing.Color.Black;

          this.Label11.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label11.Border.LeftColor = System.Drawing.Color.Black;

          this.Label11.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label11.Border.RightColor = System.Drawing.Color.Black;

          this.Label11.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label11.Border.TopColor = System.Drawing.Color.Black;

          this.Label11.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label11.Height = 0.1875F;

          this.Label11.HyperLink = null;

          this.Label11.Left = 0.25F;

          this.Label11.MultiLine = false;

          this.Label11.Name = "Label11";

          resources.ApplyResources(this.Label11, "Label11");

          this.Label11.Top = 0.4375F;

          this.Label11.Width = 1.1875F;

          // 
          // Label21
          // 
          this.Label21.Border.BottomColor = System.Drawing.Color.Black;

          this.Label21.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label21.Border.LeftColor = System.Drawing.Color.Black;

          this.Label21.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label21.Border.RightColor = System.Drawing.Color.Black;

          this.Label21.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label21.Border.TopColor = System.Drawing.Color.Black;

          this.Label21.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label21.Height = 0.1875F;

          this.Label21.HyperLink = null;

          this.Label21.Left = 0.25F;

          this.Label21.MultiLine = false;

          this.Label21.Name = "Label21";

          resources.ApplyResources(this.Label21, "Label21");

          this.Label21.Top = 0.625F;

          this.Label21.Width = 1.1875F;

          // 
          // Label31
          // 
          this.Label31.Border.BottomColor = System.Drawing.Color.Black;

          this.Label31.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label31.Border.LeftColor = System.Drawing.Color.Black;

          this.Label31.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label31.Border.RightColor = System.Drawing.Color.Black;

          this.Label31.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label31.Border.TopColor = System.Drawing.Color.Black;

          this.Label31.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label31.Height = 0.1875F;

          this.Label31.HyperLink = null;

          this.Label31.Left = 0.25F;

          this.Label31.MultiLine = false;

          this.Label31.Name = "Label31";

          resources.ApplyResources(this.Label31, "Label31");

          this.Label31.Top = 0.8125F;

          this.Label31.Width = 1.1875F;

          // 
          // Label41
          // 
          this.Label41.Border.BottomColor = System.Drawing.Color.Black;

          this.Label41.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label41.Border.LeftColor = System.Drawing.Color.Black;

          this.Label41.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label41.Border.RightColor = System.Drawing.Color.Black;

          this.Label41.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label41.Border.TopColor = System.Drawing.Color.Black;

          this.Label41.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label41.Height = 0.1875F;

          this.Label41.HyperLink = null;

          this.Label41.Left = 0.25F;

          this.Label41.MultiLine = false;

          this.Label41.Name = "Label41";

          resources.ApplyResources(this.Label41, "Label41");

          this.Label41.Top = 1F;

          this.Label41.Width = 1.1875F;

          // 
          // Label51
          // 
          this.Label51.Border.BottomColor = System.Drawing.Color.Black;

          this.Label51.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label51.Border.LeftColor = System.Drawing.Color.Black;

          this.Label51.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label51.Border.RightColor = System.Drawing.Color.Black;

          this.Label51.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label51.Border.TopColor = System.Drawing.Color.Black;

          this.Label51.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label51.Height = 0.1875F;

          this.Label51.HyperLink = null;

          this.Label51.Left = 0.25F;

          this.Label51.MultiLine = false;

          this.Label51.Name = "Label51";

          resources.ApplyResources(this.Label51, "Label51");

          this.Label51.Top = 1.1875F;

          this.Label51.Width = 1.1875F;

          // 
          // Label15x
          // 
          this.Label15x.Border.BottomColor = System.Drawing.Color.Black;

          this.Label15x.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label15x.Border.LeftColor = System.Drawing.Color.Black;

          this.Label15x.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label15x.Border.RightColor = System.Drawing.Color.Black;

          this.Label15x.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label15x.Border.TopColor = System.Drawing.Color.Black;

          this.Label15x.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label15x.Height = 0.1875F;

          this.Label15x.HyperLink = null;

          this.Label15x.Left = 2.25F;

          this.Label15x.MultiLine = false;

          this.Label15x.Name = "Label15x";

          resources.ApplyResources(this.Label15x, "Label15x");

          this.Label15x.Top = 0.0625F;

          this.Label15x.Width = 0.8125F;

          // 
          // Label25x
          // 
          this.Label25x.Border.BottomColor = System.Drawing.Color.Black;

          this.Label25x.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label25x.Border.LeftColor = System.Drawing.Color.Black;

          this.Label25x.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label25x.Border.RightColor = System.Drawing.Color.Black;

          this.Label25x.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label25x.Border.TopColor = System.Drawing.Color.Black;

          this.Label25x.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label25x.Height = 0.1875F;

          this.Label25x.HyperLink = null;

          this.Label25x.Left = 3.0625F;

          this.Label25x.MultiLine = false;

          this.Label25x.Name = "Label25x";

          resources.ApplyResources(this.Label25x, "Label25x");

          this.Label25x.Top = 0.0625F;

          this.Label25x.Width = 0.8125F;

          // 
          // Label35x
          // 
          this.Label35x.Border.BottomColor = System.Drawing.Color.Black;

          this.Label35x.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label35x.Border.LeftColor = System.Drawing.Color.Black;

          this.Label35x.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label35x.Border.RightColor = System.Drawing.Color.Black;

          this.Label35x.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label35x.Border.TopColor = System.Drawing.Color.Black;

          this.Label35x.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label35x.Height = 0.1875F;

          this.Label35x.HyperLink = null;

          this.Label35x.Left = 3.875F;

          this.Label35x.MultiLine = false;

          this.Label35x.Name = "Label35x";

          resources.ApplyResources(this.Label35x, "Label35x");

          this.Label35x.Top = 0.0625F;

          this.Label35x.Width = 0.8125F;

          // 
          // Label45x
          // 
          this.Label45x.Border.BottomColor = System.Drawing.Color.Black;

          this.Label45x.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label45x.Border.LeftColor = System.Drawing.Color.Black;

          this.Label45x.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label45x.Border.RightColor = System.Drawing.Color.Black;

          this.Label45x.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label45x.Border.TopColor = System.Drawing.Color.Black;

          this.Label45x.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label45x.Height = 0.1875F;

          this.Label45x.HyperLink = null;

          this.Label45x.Left = 4.6875F;

          this.Label45x.MultiLine = false;

          this.Label45x.Name = "Label45x";

          resources.ApplyResources(this.Label45x, "Label45x");

          this.Label45x.Top = 0.0625F;

          this.Label45x.Width = 0.8125F;

          // 
          // Label55x
          // 
          this.Label55x.Border.BottomColor = System.Drawing.Color.Black;

          this.Label55x.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label55x.Border.LeftColor = System.Drawing.Color.Black;

          this.Label55x.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label55x.Border.RightColor = System.Drawing.Color.Black;

          this.Label55x.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label55x.Border.TopColor = System.Drawing.Color.Black;

          this.Label55x.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Label55x.Height = 0.1875F;

          this.Label55x.HyperLink = null;

          this.Label55x.Left = 5.5F;

          this.Label55x.MultiLine = false;

          this.Label55x.Name = "Label55x";

          resources.ApplyResources(this.Label55x, "Label55x");

          this.Label55x.Top = 0.0625F;

          this.Label55x.Width = 0.8125F;

          // 
          // Sleep01
          // 
          this.Sleep01.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep01.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep01.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep01.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep01.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep01.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep01.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep01.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep01.Height = 0.1875F;

          this.Sleep01.Left = 2.25F;

          this.Sleep01.Name = "Sleep01";

          resources.ApplyResources(this.Sleep01, "Sleep01");

          this.Sleep01.Top = 0.25F;

          this.Sleep01.Width = 0.8125F;

          // 
          // Sleep10
          // 
          this.Sleep10.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep10.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep10.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep10.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep10.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep10.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep10.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep10.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep10.Height = 0.1875F;

          this.Sleep10.Left = 2.25F;

          this.Sleep10.Name = "Sleep10";

          resources.ApplyResources(this.Sleep10, "Sleep10");

          this.Sleep10.Top = 0.4375F;

          this.Sleep10.Width = 0.8125F;

          // 
          // Sleep12
          // 
          this.Sleep12.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep12.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep12.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep12.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep12.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep12.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep12.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep12.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep12.Height = 0.1875F;

          this.Sleep12.Left = 2.25F;

          this.Sleep12.Name = "Sleep12";

          resources.ApplyResources(this.Sleep12, "Sleep12");

          this.Sleep12.Top = 0.625F;

          this.Sleep12.Width = 0.8125F;

          // 
          // Sleep13
          // 
          this.Sleep13.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep13.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep13.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep13.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep13.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep13.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep13.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep13.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep13.Height = 0.1875F;

          this.Sleep13.Left = 2.25F;

          this.Sleep13.Name = "Sleep13";

          resources.ApplyResources(this.Sleep13, "Sleep13");

          this.Sleep13.Top = 0.8125F;

          this.Sleep13.Width = 0.8125F;

          // 
          // Sleep14
          // 
          this.Sleep14.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep14.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep14.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep14.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep14.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep14.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep14.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep14.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep14.Height = 0.1875F;

          this.Sleep14.Left = 2.25F;

          this.Sleep14.Name = "Sleep14";

          resources.ApplyResources(this.Sleep14, "Sleep14");

          this.Sleep14.Top = 1F;

          this.Sleep14.Width = 0.8125F;

          // 
          // Sleep15x
          // 
          this.Sleep15x.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep15x.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep15x.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep15x.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep15x.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep15x.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep15x.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep15x.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep15x.Height = 0.1875F;

          this.Sleep15x.Left = 2.25F;

          this.Sleep15x.Name = "Sleep15x";

          resources.ApplyResources(this.Sleep15x, "Sleep15x");

          this.Sleep15x.Top = 1.1875F;

          this.Sleep15x.Width = 0.8125F;

          // 
          // Sleep11
          // 
          this.Sleep11.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep11.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep11.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep11.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep11.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep11.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep11.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep11.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep11.Height = 0.1875F;

          this.Sleep11.Left = 3.0625F;

          this.Sleep11.Name = "Sleep11";

          resources.ApplyResources(this.Sleep11, "Sleep11");

          this.Sleep11.Top = 0.25F;

          this.Sleep11.Width = 0.8125F;

          // 
          // Sleep15
          // 
          this.Sleep15.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep15.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep15.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep15.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep15.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep15.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep15.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep15.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep15.Height = 0.1875F;

          this.Sleep15.Left = 3.0625F;

          this.Sleep15.Name = "Sleep15";

          resources.ApplyResources(this.Sleep15, "Sleep15");

          this.Sleep15.Top = 0.4375F;

          this.Sleep15.Width = 0.8125F;

          // 
          // Sleep20
          // 
          this.Sleep20.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep20.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep20.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep20.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep20.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep20.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep20.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep20.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep20.Height = 0.1875F;

          this.Sleep20.Left = 3.0625F;

          this.Sleep20.Name = "Sleep20";

          resources.ApplyResources(this.Sleep20, "Sleep20");

          this.Sleep20.Top = 0.625F;

          this.Sleep20.Width = 0.8125F;

          // 
          // Sleep23
          // 
          this.Sleep23.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep23.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep23.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep23.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep23.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep23.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep23.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep23.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep23.Height = 0.1875F;

          this.Sleep23.Left = 3.0625F;

          this.Sleep23.Name = "Sleep23";

          resources.ApplyResources(this.Sleep23, "Sleep23");

          this.Sleep23.Top = 0.8125F;

          this.Sleep23.Width = 0.8125F;

          // 
          // Sleep24
          // 
          this.Sleep24.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep24.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep24.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep24.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep24.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep24.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep24.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep24.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep24.Height = 0.1875F;

          this.Sleep24.Left = 3.0625F;

          this.Sleep24.Name = "Sleep24";

          resources.ApplyResources(this.Sleep24, "Sleep24");

          this.Sleep24.Top = 1F;

          this.Sleep24.Width = 0.8125F;

          // 
          // Sleep25x
          // 
          this.Sleep25x.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep25x.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep25x.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep25x.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep25x.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep25x.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep25x.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep25x.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep25x.Height = 0.1875F;

          this.Sleep25x.Left = 3.0625F;

          this.Sleep25x.Name = "Sleep25x";

          resources.ApplyResources(this.Sleep25x, "Sleep25x");

          this.Sleep25x.Top = 1.1875F;

          this.Sleep25x.Width = 0.8125F;

          // 
          // Sleep21
          // 
          this.Sleep21.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep21.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep21.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep21.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep21.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep21.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep21.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep21.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep21.Height = 0.1875F;

          this.Sleep21.Left = 3.875F;

          this.Sleep21.Name = "Sleep21";

          resources.ApplyResources(this.Sleep21, "Sleep21");

          this.Sleep21.Top = 0.25F;

          this.Sleep21.Width = 0.8125F;

          // 
          // Sleep35
          // 
          this.Sleep35.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep35.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep35.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep35.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep35.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep35.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep35.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep35.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep35.Height = 0.1875F;

          this.Sleep35.Left = 3.875F;

          this.Sleep35.Name = "Sleep35";

          resources.ApplyResources(this.Sleep35, "Sleep35");

          this.Sleep35.Top = 0.4375F;

          this.Sleep35.Width = 0.8125F;

          // 
          // Sleep32
          // 
          this.Sleep32.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep32.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep32.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep32.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep32.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep32.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep32.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep32.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep32.Height = 0.1875F;

          this.Sleep32.Left = 3.875F;

          this.Sleep32.Name = "Sleep32";

          resources.ApplyResources(this.Sleep32, "Sleep32");

          this.Sleep32.Top = 0.625F;

          this.Sleep32.Width = 0.8125F;

          // 
          // Sleep30
          // 
          this.Sleep30.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep30.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep30.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep30.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep30.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep30.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep30.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep30.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep30.Height = 0.1875F;

          this.Sleep30.Left = 3.875F;

          this.Sleep30.Name = "Sleep30";

          resources.ApplyResources(this.Sleep30, "Sleep30");

          this.Sleep30.Top = 0.8125F;

          this.Sleep30.Width = 0.8125F;

          // 
          // Sleep34
          // 
          this.Sleep34.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep34.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep34.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep34.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep34.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep34.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep34.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep34.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep34.Height = 0.1875F;

          this.Sleep34.Left = 3.875F;

          this.Sleep34.Name = "Sleep34";

          resources.ApplyResources(this.Sleep34, "Sleep34");

          this.Sleep34.Top = 1F;

          this.Sleep34.Width = 0.8125F;

          // 
          // Sleep35x
          // 
          this.Sleep35x.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep35x.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep35x.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep35x.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep35x.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep35x.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep35x.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep35x.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep35x.Height = 0.1875F;

          this.Sleep35x.Left = 3.875F;

          this.Sleep35x.Name = "Sleep35x";

          resources.ApplyResources(this.Sleep35x, "Sleep35x");

          this.Sleep35x.Top = 1.1875F;

          this.Sleep35x.Width = 0.8125F;

          // 
          // Sleep31
          // 
          this.Sleep31.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep31.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep31.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep31.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep31.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep31.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep31.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep31.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep31.Height = 0.1875F;

          this.Sleep31.Left = 4.6875F;

          this.Sleep31.Name = "Sleep31";

          resources.ApplyResources(this.Sleep31, "Sleep31");

          this.Sleep31.Top = 0.25F;

          this.Sleep31.Width = 0.8125F;

          // 
          // Sleep45
          // 
          this.Sleep45.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep45.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep45.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep45.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep45.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep45.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep45.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep45.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep45.Height = 0.1875F;

          this.Sleep45.Left = 4.6875F;

          this.Sleep45.Name = "Sleep45";

          resources.ApplyResources(this.Sleep45, "Sleep45");

          this.Sleep45.Top = 0.4375F;

          this.Sleep45.Width = 0.8125F;

          // 
          // Sleep42
          // 
          this.Sleep42.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep42.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep42.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep42.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep42.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep42.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep42.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep42.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep42.Height = 0.1875F;

          this.Sleep42.Left = 4.6875F;

          this.Sleep42.Name = "Sleep42";

          resources.ApplyResources(this.Sleep42, "Sleep42");

          this.Sleep42.Top = 0.625F;

          this.Sleep42.Width = 0.8125F;

          // 
          // Sleep43
          // 
          this.Sleep43.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep43.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep43.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep43.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep43.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep43.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep43.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep43.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep43.Height = 0.1875F;

          this.Sleep43.Left = 4.6875F;

          this.Sleep43.Name = "Sleep43";

          resources.ApplyResources(this.Sleep43, "Sleep43");

          this.Sleep43.Top = 0.8125F;

          this.Sleep43.Width = 0.8125F;

          // 
          // Sleep40
          // 
          this.Sleep40.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep40.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep40.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep40.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep40.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep40.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep40.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep40.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep40.Height = 0.1875F;

          this.Sleep40.Left = 4.6875F;

          this.Sleep40.Name = "Sleep40";

          resources.ApplyResources(this.Sleep40, "Sleep40");

          this.Sleep40.Top = 1F;

          this.Sleep40.Width = 0.8125F;

          // 
          // Sleep45x
          // 
          this.Sleep45x.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep45x.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep45x.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep45x.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep45x.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep45x.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep45x.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep45x.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep45x.Height = 0.1875F;

          this.Sleep45x.Left = 4.6875F;

          this.Sleep45x.Name = "Sleep45x";

          resources.ApplyResources(this.Sleep45x, "Sleep45x");

          this.Sleep45x.Top = 1.1875F;

          this.Sleep45x.Width = 0.8125F;

          // 
          // Sleep41
          // 
          this.Sleep41.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep41.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep41.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep41.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep41.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep41.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep41.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep41.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep41.Height = 0.1875F;

          this.Sleep41.Left = 5.5F;

          this.Sleep41.Name = "Sleep41";

          resources.ApplyResources(this.Sleep41, "Sleep41");

          this.Sleep41.Top = 0.25F;

          this.Sleep41.Width = 0.8125F;

          // 
          // Sleep55
          // 
          this.Sleep55.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep55.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep55.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep55.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep55.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep55.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep55.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep55.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep55.Height = 0.1875F;

          this.Sleep55.Left = 5.5F;

          this.Sleep55.Name = "Sleep55";

          resources.ApplyResources(this.Sleep55, "Sleep55");

          this.Sleep55.Top = 0.4375F;

          this.Sleep55.Width = 0.8125F;

          // 
          // Sleep52
          // 
          this.Sleep52.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep52.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep52.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep52.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep52.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep52.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep52.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep52.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep52.Height = 0.1875F;

          this.Sleep52.Left = 5.5F;

          this.Sleep52.Name = "Sleep52";

          resources.ApplyResources(this.Sleep52, "Sleep52");

          this.Sleep52.Top = 0.625F;

          this.Sleep52.Width = 0.8125F;

          // 
          // Sleep53
          // 
          this.Sleep53.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep53.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep53.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep53.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep53.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep53.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep53.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep53.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep53.Height = 0.1875F;

          this.Sleep53.Left = 5.5F;

          this.Sleep53.Name = "Sleep53";

          resources.ApplyResources(this.Sleep53, "Sleep53");

          this.Sleep53.Top = 0.8125F;

          this.Sleep53.Width = 0.8125F;

          // 
          // Sleep54
          // 
          this.Sleep54.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep54.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep54.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep54.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep54.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep54.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep54.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep54.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep54.Height = 0.1875F;

          this.Sleep54.Left = 5.5F;

          this.Sleep54.Name = "Sleep54";

          resources.ApplyResources(this.Sleep54, "Sleep54");

          this.Sleep54.Top = 1F;

          this.Sleep54.Width = 0.8125F;

          // 
          // Sleep50
          // 
          this.Sleep50.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep50.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep50.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep50.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep50.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep50.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep50.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep50.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep50.Height = 0.1875F;

          this.Sleep50.Left = 5.5F;

          this.Sleep50.Name = "Sleep50";

          resources.ApplyResources(this.Sleep50, "Sleep50");

          this.Sleep50.Top = 1.1875F;

          this.Sleep50.Width = 0.8125F;

          // 
          // detail
          // 
          this.detail.ColumnSpacing = 0F;

          this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.Label01,
            this.Label11,
            this.Label21,
            this.Label31,
            this.Label41,
            this.Label51,
            this.Label15x,
            this.Label25x,
            this.Label35x,
            this.Label45x,
            this.Label55x,
            this.Sleep01,
            this.Sleep10,
            this.Sleep12,
            this.Sleep13,
            this.Sleep14,
            this.Sleep15x,
            this.Sleep11,
            this.Sleep15,
            this.Sleep20,
            this.Sleep23,
            this.Sleep24,
            this.Sleep25x,
            this.Sleep21,
            this.Sleep35,
            this.Sleep32,
            this.Sleep30,
            this.Sleep34,
            this.Sleep35x,
            this.Sleep31,
            this.Sleep45,
            this.Sleep42,
            this.Sleep43,
            this.Sleep40,
            this.Sleep45x,
            this.Sleep41,
            this.Sleep55,
            this.Sleep52,
            this.Sleep53,
            this.Sleep54,
            this.Sleep50,
            this.line2,
            this.line3,
            this.Sleep00,
            this.Sleep25,
            this.Sleep02,
            this.Sleep03,
            this.Sleep04,
            this.Sleep05,
            this.Sleep05x,
            this.line4});

          this.detail.Height = 1.416667F;

          this.detail.KeepTogether = true;

          this.detail.Name = "detail";

          this.detail.Format += new System.EventHandler(this.Detail_Format);

          // 
          // line2
          // 
          this.line2.Border.BottomColor = System.Drawing.Color.Black;

          this.line2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line2.Border.LeftColor = System.Drawing.Color.Black;

          this.line2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line2.Border.RightColor = System.Drawing.Color.Black;

          this.line2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line2.Border.TopColor = System.Drawing.Color.Black;

          this.line2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line2.Height = 0F;

          this.line2.Left = 0.1875F;

          this.line2.LineWeight = 1F;

          this.line2.Name = "line2";

          this.line2.Top = 0.25F;

          this.line2.Width = 6.1875F;

          this.line2.X1 = 0.1875F;

          this.line2.X2 = 6.375F;

          this.line2.Y1 = 0.25F;

          this.line2.Y2 = 0.25F;

          // 
          // line3
          // 
          this.line3.Border.BottomColor = System.Drawing.Color.Black;

          this.line3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line3.Border.LeftColor = System.Drawing.Color.Black;

          this.line3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line3.Border.RightColor = System.Drawing.Color.Black;

          this.line3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line3.Border.TopColor = System.Drawing.Color.Black;

          this.line3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line3.Height = 0F;

          this.line3.Left = 0.1875F;

          this.line3.LineWeight = 1F;

          this.line3.Name = "line3";

          this.line3.Top = 1.375F;

          this.line3.Width = 6.1875F;

          this.line3.X1 = 0.1875F;

          this.line3.X2 = 6.375F;

          this.line3.Y1 = 1.375F;

          this.line3.Y2 = 1.375F;

          // 
          // field1
          // 
          this.field1.DefaultValue = null;

          this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;

          this.field1.Formula = null;

          this.field1.Name = "field1";

          this.field1.Tag = null;

          // 
          // field2
          // 
          this.field2.DefaultValue = null;

          this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;

          this.field2.Formula = null;

          this.field2.Name = "field2";

          this.field2.Tag = null;

          // 
          // Sleep00
          // 
          this.Sleep00.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep00.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep00.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep00.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep00.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep00.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep00.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep00.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep00.Height = 0.1875F;

          this.Sleep00.Left = 1.4375F;

          this.Sleep00.Name = "Sleep00";

          resources.ApplyResources(this.Sleep00, "Sleep00");

          this.Sleep00.Top = 0.25F;

          this.Sleep00.Width = 0.8125F;

          // 
          // Sleep25
          // 
          this.Sleep25.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep25.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep25.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep25.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep25.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep25.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep25.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep25.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep25.Height = 0.1875F;

          this.Sleep25.Left = 1.4375F;

          this.Sleep25.Name = "Sleep25";

          resources.ApplyResources(this.Sleep25, "Sleep25");

          this.Sleep25.Top = 0.4375F;

          this.Sleep25.Width = 0.8125F;

          // 
          // Sleep02
          // 
          this.Sleep02.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep02.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep02.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep02.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep02.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep02.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep02.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep02.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep02.Height = 0.1875F;

          this.Sleep02.Left = 1.4375F;

          this.Sleep02.Name = "Sleep02";

          resources.ApplyResources(this.Sleep02, "Sleep02");

          this.Sleep02.Top = 0.625F;

          this.Sleep02.Width = 0.8125F;

          // 
          // Sleep03
          // 
          this.Sleep03.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep03.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep03.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep03.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep03.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep03.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep03.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep03.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep03.Height = 0.1875F;

          this.Sleep03.Left = 1.4375F;

          this.Sleep03.Name = "Sleep03";

          resources.ApplyResources(this.Sleep03, "Sleep03");

          this.Sleep03.Top = 0.8125F;

          this.Sleep03.Width = 0.8125F;

          // 
          // Sleep04
          // 
          this.Sleep04.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep04.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep04.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep04.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep04.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep04.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep04.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep04.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep04.Height = 0.1875F;

          this.Sleep04.Left = 1.4375F;

          this.Sleep04.Name = "Sleep04";

          resources.ApplyResources(this.Sleep04, "Sleep04");

          this.Sleep04.Top = 1F;

          this.Sleep04.Width = 0.8125F;

          // 
          // Sleep05
          // 
          this.Sleep05.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep05.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep05.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep05.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep05.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep05.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep05.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep05.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep05.Height = 0.1875F;

          this.Sleep05.Left = 1.4375F;

          this.Sleep05.Name = "Sleep05";

          resources.ApplyResources(this.Sleep05, "Sleep05");

          this.Sleep05.Top = 1.1875F;

          this.Sleep05.Width = 0.8125F;

          // 
          // Sleep05x
          // 
          this.Sleep05x.Border.BottomColor = System.Drawing.Color.Black;

          this.Sleep05x.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep05x.Border.LeftColor = System.Drawing.Color.Black;

          this.Sleep05x.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep05x.Border.RightColor = System.Drawing.Color.Black;

          this.Sleep05x.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep05x.Border.TopColor = System.Drawing.Color.Black;

          this.Sleep05x.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.Sleep05x.Height = 0.1875F;

          this.Sleep05x.HyperLink = null;

          this.Sleep05x.Left = 1.4375F;

          this.Sleep05x.MultiLine = false;

          this.Sleep05x.Name = "Sleep05x";

          resources.ApplyResources(this.Sleep05x, "Sleep05x");

          this.Sleep05x.Top = 0.0625F;

          this.Sleep05x.Width = 0.8125F;

          // 
          // line4
          // 
          this.line4.Border.BottomColor = System.Drawing.Color.Black;

          this.line4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line4.Border.LeftColor = System.Drawing.Color.Black;

          this.line4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line4.Border.RightColor = System.Drawing.Color.Black;

          this.line4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line4.Border.TopColor = System.Drawing.Color.Black;

          this.line4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;

          this.line4.Height = 1.3125F;

          this.line4.Left = 1.4375F;

          this.line4.LineWeight = 1F;

          this.line4.Name = "line4";

          this.line4.Top = 0.0625F;

          this.line4.Width = 0F;

          this.line4.X1 = 1.4375F;

          this.line4.X2 = 1.4375F;

          this.line4.Y1 = 0.0625F;

          this.line4.Y2 = 1.375F;

          // 
          // LargeAnimalSleepTransitionReportPart
          // 
          this.MasterReport = false;

          this.CalculatedFields.Add(this.field1);

          this.CalculatedFields.Add(this.field2);

          this.PageSettings.PaperHeight = 10.5F;

          this.PageSettings.PaperWidth = 7.25F;

          this.Sections.Add(this.detail);

          this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 10.0pt; margin-right: 0in; margin-left: 0in; font-family: \'Times New Roman\', " +

                  "\'serif\'", "Normal"));

          this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Calibri; font-size: 10pt", "Normal.Table", "Normal"));

          this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 12pt; text-align: center", "Heading1", "Normal"));

          this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; text-align: center", "Title", "Normal"));

          ((System.ComponentModel.ISupportInitialize)(this.Label01)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label11)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label21)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label31)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label41)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label51)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label15x)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label25x)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label35x)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label45x)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Label55x)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep01)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep10)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep12)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep13)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep14)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep15x)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep11)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep15)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep20)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep23)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep24)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep25x)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep21)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep35)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep32)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep30)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep34)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep35x)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep31)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep45)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep42)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep43)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep40)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep45x)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep41)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep55)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep52)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep53)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep54)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep50)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep00)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep25)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep02)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep03)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep04)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep05)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this.Sleep05x)).EndInit();

          ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

      }



      #endregion

      #region ActiveReport Designer generated code





      private DataDynamics.ActiveReports.Detail detail;

        private System.ComponentModel.IContainer components;

        private DataDynamics.ActiveReports.Field field1;
        private DataDynamics.ActiveReports.Field field2;
        /// <summary>
        /// Row headings at Left 0.25, each 1.1875 wide, so they end where line4 stands at 1.4375;
        /// Label01 through Label51 occupy rows Top 0.25 to 1.1875.
        /// </summary>
        private DataDynamics.ActiveReports.Label Label01;
        private DataDynamics.ActiveReports.Label Label11;
        private DataDynamics.ActiveReports.Label Label21;
        private DataDynamics.ActiveReports.Label Label31;
        private DataDynamics.ActiveReports.Label Label41;
        private DataDynamics.ActiveReports.Label Label51;
        /// <summary>
        /// Column headings on Top 0.0625 for the columns at Left 2.25 through 5.5; Sleep05x heads
        /// the first column.
        /// </summary>
        private DataDynamics.ActiveReports.Label Label15x;
        private DataDynamics.ActiveReports.Label Label25x;
        private DataDynamics.ActiveReports.Label Label35x;
        private DataDynamics.ActiveReports.Label Label45x;
        private DataDynamics.ActiveReports.Label Label55x;
        /// <summary>
        /// Horizontal rule at Top 0.25 spanning 0.1875 to 6.375, separating the headings from the
        /// first matrix row; line3 draws the same rule at 1.375 below the last row.
        /// </summary>
        private DataDynamics.ActiveReports.Line line2;
        private DataDynamics.ActiveReports.TextBox Sleep01;
        private DataDynamics.ActiveReports.Line line3;
        private DataDynamics.ActiveReports.TextBox Sleep10;
        private DataDynamics.ActiveReports.TextBox Sleep12;
        private DataDynamics.ActiveReports.TextBox Sleep13;
        private DataDynamics.ActiveReports.TextBox Sleep14;
        private DataDynamics.ActiveReports.TextBox Sleep15x;
        private DataDynamics.ActiveReports.TextBox Sleep11;
        private DataDynamics.ActiveReports.TextBox Sleep15;
        private DataDynamics.ActiveReports.TextBox Sleep20;
        private DataDynamics.ActiveReports.TextBox Sleep23;
        private DataDynamics.ActiveReports.TextBox Sleep24;
        private DataDynamics.ActiveReports.TextBox Sleep25x;
        private DataDynamics.ActiveReports.TextBox Sleep21;
        private DataDynamics.ActiveReports.TextBox Sleep35;
        private DataDynamics.ActiveReports.TextBox Sleep32;
        private DataDynamics.ActiveReports.TextBox Sleep30;
        private DataDynamics.ActiveReports.TextBox Sleep34;
        private DataDynamics.ActiveReports.TextBox Sleep35x;
        private DataDynamics.ActiveReports.TextBox Sleep31;
        private DataDynamics.ActiveReports.TextBox Sleep45;
        private DataDynamics.ActiveReports.TextBox Sleep42;
        private DataDynamics.ActiveReports.TextBox Sleep43;
        private DataDynamics.ActiveReports.TextBox Sleep40;
        private DataDynamics.ActiveReports.TextBox Sleep45x;
        private DataDynamics.ActiveReports.TextBox Sleep41;
        private DataDynamics.ActiveReports.TextBox Sleep55;
        private DataDynamics.ActiveReports.TextBox Sleep52;
        private DataDynamics.ActiveReports.TextBox Sleep53;
        private DataDynamics.ActiveReports.TextBox Sleep54;
        private DataDynamics.ActiveReports.TextBox Sleep50;
        /// <summary>
        /// ActiveWake-to-ActiveWake cell; like the other diagonal cells, it is laid out but never
        /// written by Detail_Format.
        /// </summary>
        private DataDynamics.ActiveReports.TextBox Sleep00;
        private DataDynamics.ActiveReports.TextBox Sleep25;
        private DataDynamics.ActiveReports.TextBox Sleep02;
        private DataDynamics.ActiveReports.TextBox Sleep03;
        private DataDynamics.ActiveReports.TextBox Sleep04;
        private DataDynamics.ActiveReports.TextBox Sleep05;
        /// <summary>
        /// Declared as a Label, not a TextBox, because it is the heading over the ActiveWake column
        /// at Left 1.4375.
        /// </summary>
        private DataDynamics.ActiveReports.Label Sleep05x;
        /// <summary>
        /// Vertical rule at Left 1.4375, running from Top 0.0625 to 1.375, dividing the row
        /// headings from the matrix.
        /// </summary>
        private DataDynamics.ActiveReports.Line line4;



      #endregion

    }

}
