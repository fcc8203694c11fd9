using System.ComponentModel;
using System.Drawing;
using DataDynamics.ActiveReports;

namespace BraneRix.PSGPTT
{
    partial class PTTReportPart
    {
        private Detail detail;
        private IContainer components;
        private Field field1;
        private Field field2;
        private DataDynamics.ActiveReports.Label label3;
        private DataDynamics.ActiveReports.TextBox pttDropsApneaCount;
        private DataDynamics.ActiveReports.Label label4;
        private DataDynamics.ActiveReports.TextBox pttDropsHypopneaCount;
        private DataDynamics.ActiveReports.Label label2;
        private DataDynamics.ActiveReports.TextBox pttDropsCount;
        private DataDynamics.ActiveReports.Label label7;
        private DataDynamics.ActiveReports.Label label9;
        private DataDynamics.ActiveReports.TextBox pttDropsIndex;
        private DataDynamics.ActiveReports.TextBox pttDropsApneaIndex;
        private DataDynamics.ActiveReports.TextBox pttDropsHypopneaIndex;
        private DataDynamics.ActiveReports.Label label1;
        private DataDynamics.ActiveReports.TextBox pttDropsDesaturationCount;
        private DataDynamics.ActiveReports.TextBox pttDropsDesaturationIndex;
        private DataDynamics.ActiveReports.Label label5;
        private DataDynamics.ActiveReports.TextBox pttDropsLMCount;
        private DataDynamics.ActiveReports.TextBox pttDropsLMIndex;
        private DataDynamics.ActiveReports.Label label6;
        private DataDynamics.ActiveReports.TextBox _maximumPTTDrop;
        private DataDynamics.ActiveReports.Label label8;
        private DataDynamics.ActiveReports.TextBox _averagePTT;
        private DataDynamics.ActiveReports.Label label10;
        private DataDynamics.ActiveReports.TextBox _averagePTTDrop;
        private DataDynamics.ActiveReports.Label label11;
        private DataDynamics.ActiveReports.Label label12;
        private DataDynamics.ActiveReports.TextBox _maximumPTT;
        private DataDynamics.ActiveReports.Label label13;
        private DataDynamics.ActiveReports.TextBox _minimumPTT;
        private DataDynamics.ActiveReports.Label label14;
        private DataDynamics.ActiveReports.TextBox _maximumPTTDropSupine;
        private DataDynamics.ActiveReports.TextBox _averagePTTSupine;
        private DataDynamics.ActiveReports.TextBox _averagePTTDropSupine;
        private DataDynamics.ActiveReports.TextBox _maximumPTTSupine;
        private DataDynamics.ActiveReports.TextBox _minimumPTTSupine;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PTTReportPart));
            this.label3 = new DataDynamics.ActiveReports.Label();
            this.pttDropsApneaCount = new DataDynamics.ActiveReports.TextBox();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this.pttDropsHypopneaCount = new DataDynamics.ActiveReports.TextBox();
            this.label2 = new DataDynamics.ActiveReports.Label();
            this.pttDropsCount = new DataDynamics.ActiveReports.TextBox();
            this.label7 = new DataDynamics.ActiveReports.Label();
            this.label9 = new DataDynamics.ActiveReports.Label();
            this.pttDropsIndex = new DataDynamics.ActiveReports.TextBox();
            this.pttDropsApneaIndex = new DataDynamics.ActiveReports.TextBox();
            this.pttDropsHypopneaIndex = new DataDynamics.ActiveReports.TextBox();
            this.label1 = new DataDynamics.ActiveReports.Label();
            this.pttDropsDesaturationCount = new DataDynamics.ActiveReports.TextBox();
            this.pttDropsDesaturationIndex = new DataDynamics.ActiveReports.TextBox();
            this.label5 = new DataDynamics.ActiveReports.Label();
            this.pttDropsLMCount = new DataDynamics.ActiveReports.TextBox();
            this.pttDropsLMIndex = new DataDynamics.ActiveReports.TextBox();
            this.detail = new Detail();
            this.field1 = new Field();
            this.field2 = new Field();
            this.label6 = new DataDynamics.ActiveReports.Label();
            this._maximumPTTDrop = new DataDynamics.ActiveReports.TextBox();
            this.label8 = new DataDynamics.ActiveReports.Label();
            this._averagePTT = new DataDynamics.ActiveReports.TextBox();
            this.label10 = new DataDynamics.ActiveReports.Label();
            this._averagePTTDrop = new DataDynamics.ActiveReports.TextBox();
            this.label11 = new DataDynamics.ActiveReports.Label();
            this.label12 = new DataDynamics.ActiveReports.Label();
            this._maximumPTT = new DataDynamics.ActiveReports.TextBox();
            this.label13 = new DataDynamics.ActiveReports.Label();
            this._minimumPTT = new DataDynamics.ActiveReports.TextBox();
            this.label14 = new DataDynamics.ActiveReports.Label();
            this._maximumPTTDropSupine = new DataDynamics.ActiveReports.TextBox();
            this._averagePTTSupine = new DataDynamics.ActiveReports.TextBox();
            this._averagePTTDropSupine = new DataDynamics.ActiveReports.TextBox();
            this._maximumPTTSupine = new DataDynamics.ActiveReports.TextBox();
            this._minimumPTTSupine = new DataDynamics.ActiveReports.TextBox();

            ISupportInitialize[] initialized = new ISupportInitialize[]
            {
                this.label3, this.pttDropsApneaCount, this.label4, this.pttDropsHypopneaCount,
                this.label2, this.pttDropsCount, this.label7, this.label9, this.pttDropsIndex,
                this.pttDropsApneaIndex, this.pttDropsHypopneaIndex, this.label1,
                this.pttDropsDesaturationCount, this.pttDropsDesaturationIndex, this.label5,
                this.pttDropsLMCount, this.pttDropsLMIndex, this.label6, this._maximumPTTDrop,
                this.label8, this._averagePTT, this.label10, this._averagePTTDrop, this.label11,
                this.label12, this._maximumPTT, this.label13, this._minimumPTT, this.label14,
                this._maximumPTTDropSupine, this._averagePTTSupine, this._averagePTTDropSupine,
                this._maximumPTTSupine, this._minimumPTTSupine, this
            };
            foreach (ISupportInitialize item in initialized)
                item.BeginInit();

            InitLabel(resources, this.label3, "label3", 0.125f, 0.5f, 2f, 0.1875f);
            InitTextBox(resources, this.pttDropsApneaCount, "pttDropsApneaCount", 2.125f, 0.5f);
            InitLabel(resources, this.label4, "label4", 0.125f, 0.6875f, 2f, 0.1875f);
            InitTextBox(resources, this.pttDropsHypopneaCount, "pttDropsHypopneaCount", 2.125f, 0.6875f);
            InitLabel(resources, this.label2, "label2", 0.125f, 0.3125f, 2f, 0.1875f);
            InitTextBox(resources, this.pttDropsCount, "pttDropsCount", 2.125f, 0.3125f);
            InitLabel(resources, this.label7, "label7", 2.0625f, 0f, 0.625f, 0.3125f);
            InitLabel(resources, this.label9, "label9", 2.6875f, 0f, 0.625f, 0.3125f);
            InitTextBox(resources, this.pttDropsIndex, "pttDropsIndex", 2.75f, 0.3125f);
            InitTextBox(resources, this.pttDropsApneaIndex, "pttDropsApneaIndex", 2.75f, 0.5f);
            InitTextBox(resources, this.pttDropsHypopneaIndex, "pttDropsHypopneaIndex", 2.75f, 0.6875f);
            InitLabel(resources, this.label1, "label1", 0.125f, 0.875f, 2f, 0.1875f);
            InitTextBox(resources, this.pttDropsDesaturationCount, "pttDropsDesaturationCount", 2.125f, 0.875f);
            InitTextBox(resources, this.pttDropsDesaturationIndex, "pttDropsDesaturationIndex", 2.75f, 0.875f);
            InitLabel(resources, this.label5, "label5", 0.125f, 1.0625f, 2f, 0.1875f);
            InitTextBox(resources, this.pttDropsLMCount, "pttDropsLMCount", 2.125f, 1.0625f);
            InitTextBox(resources, this.pttDropsLMIndex, "pttDropsLMIndex", 2.75f, 1.0625f);

            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0f;
            this.detail.Controls.AddRange(new ARControl[] {
                this.label3,
                this.pttDropsApneaCount,
                this.label4,
                this.pttDropsHypopneaCount,
                this.label2,
                this.pttDropsCount,
                this.label7,
                this.label9,
                this.pttDropsIndex,
                this.pttDropsApneaIndex,
                this.pttDropsHypopneaIndex,
                this.label1,
                this.pttDropsDesaturationCount,
                this.pttDropsDesaturationIndex,
                this.label5,
                this.pttDropsLMCount,
                this.pttDropsLMIndex,
                this.label6,
                this._maximumPTTDrop,
                this.label8,
                this._averagePTT,
                this.label10,
                this._averagePTTDrop,
                this.label11,
                this.label12,
                this._maximumPTT,
                this.label13,
                this._minimumPTT,
                this.label14,
                this._maximumPTTDropSupine,
                this._averagePTTSupine,
                this._averagePTTDropSupine,
                this._maximumPTTSupine,
                this._minimumPTTSupine});
            this.detail.Height = 1.302083f;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.detail_Format);
            // 
            // field1
            // 
            this.field1.DefaultValue = null;
            this.field1.FieldType = FieldTypeEnum.None;
            this.field1.Formula = null;
            this.field1.Name = "field1";
            this.field1.Tag = null;
            // 
            // field2
            // 
            this.field2.DefaultValue = null;
            this.field2.FieldType = FieldTypeEnum.None;
            this.field2.Formula = null;
            this.field2.Name = "field2";
            this.field2.Tag = null;

            InitLabel(resources, this.label6, "label6", 3.375f, 0.5f, 1.875f, 0.1875f);
            InitTextBox(resources, this._maximumPTTDrop, "_maximumPTTDrop", 5.25f, 0.5f);
            InitLabel(resources, this.label8, "label8", 3.375f, 0.6875f, 1.875f, 0.1875f);
            InitTextBox(resources, this._averagePTT, "_averagePTT", 5.25f, 0.6875f);
            InitLabel(resources, this.label10, "label10", 3.375f, 0.3125f, 1.875f, 0.1875f);
            InitTextBox(resources, this._averagePTTDrop, "_averagePTTDrop", 5.25f, 0.3125f);
            InitLabel(resources, this.label11, "label11", 5.1875f, 0f, 0.625f, 0.3125f);
            InitLabel(resources, this.label12, "label12", 3.375f, 0.875f, 1.875f, 0.1875f);
            InitTextBox(resources, this._maximumPTT, "_maximumPTT", 5.25f, 0.875f);
            InitLabel(resources, this.label13, "label13", 3.375f, 1.0625f, 1.875f, 0.1875f);
            InitTextBox(resources, this._minimumPTT, "_minimumPTT", 5.25f, 1.0625f);
            InitLabel(resources, this.label14, "label14", 5.8125f, 0f, 0.625f, 0.3125f);
            InitTextBox(resources, this._maximumPTTDropSupine, "_maximumPTTDropSupine", 5.875f, 0.5f);
            InitTextBox(resources, this._averagePTTSupine, "_averagePTTSupine", 5.875f, 0.6875f);
            InitTextBox(resources, this._averagePTTDropSupine, "_averagePTTDropSupine", 5.875f, 0.3125f);
            InitTextBox(resources, this._maximumPTTSupine, "_maximumPTTSupine", 5.875f, 0.875f);
            InitTextBox(resources, this._minimumPTTSupine, "_minimumPTTSupine", 5.875f, 1.0625f);

            // 
            // PTTReportPart
            // 
            this.MasterReport = false;
            this.CalculatedFields.Add(this.field1);
            this.CalculatedFields.Add(this.field2);
            this.PageSettings.PaperHeight = 10.5f;
            this.PageSettings.PaperWidth = 7.25f;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));

            foreach (ISupportInitialize item in initialized)
                item.EndInit();
        }

        private static void SetBorder(ARControl control)
        {
            control.Border.BottomColor = Color.Black;
            control.Border.BottomStyle = BorderLineStyle.None;
            control.Border.LeftColor = Color.Black;
            control.Border.LeftStyle = BorderLineStyle.None;
            control.Border.RightColor = Color.Black;
            control.Border.RightStyle = BorderLineStyle.None;
            control.Border.TopColor = Color.Black;
            control.Border.TopStyle = BorderLineStyle.None;
        }

        private static void InitLabel(ComponentResourceManager resources, DataDynamics.ActiveReports.Label label, string name, float left, float top, float width, float height)
        {
            SetBorder(label);
            label.Height = height;
            label.HyperLink = null;
            label.Left = left;
            label.Name = name;
            resources.ApplyResources(label, name);
            label.Top = top;
            label.Width = width;
        }

        private static void InitTextBox(ComponentResourceManager resources, DataDynamics.ActiveReports.TextBox textBox, string name, float left, float top)
        {
            SetBorder(textBox);
            textBox.CanGrow = false;
            textBox.Height = 0.1875f;
            textBox.Left = left;
            textBox.Name = name;
            resources.ApplyResources(textBox, name);
            textBox.Text = null;
            textBox.Top = top;
            textBox.Width = 0.5f;
        }
    }
}
