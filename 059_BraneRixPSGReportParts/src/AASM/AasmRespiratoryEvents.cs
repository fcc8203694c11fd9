/*
 * Declares an ActiveReports report whose fields form a table of labels. Each event prefix gets one
 * Count and one Index label in five sets: unsuffixed, Sup, Rem, NSup and NRem. Alongside these sit
 * two oxygen saturation labels, five d-band Count/Index rows, and unnamed text boxes, labels and
 * lines that shape the layout. The constructor runs InitializeComponent. A host can then use three
 * public members: a settable Context, a settable StatsInPeriod and a KeepWithNext flag that always
 * reads false. Context and StatsInPeriod are plain auto-properties, so they start null and hold
 * only what a caller assigns.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.DetectorLibrary;
using BraneRix.ParameterLibrary;
using BraneRix.ReportEngine;
using BraneRix.SignalProcessing;
using BraneRix.UI.Forms;

namespace BraneRix.PSGReportParts.AASM
{
    /// <summary>
    /// Report part summarizing respiratory events
    /// </summary>
    public partial class AasmRespiratoryEvents : DataDynamics.ActiveReports.ActiveReport, IReportPart, IReportPeriodsProvider
    {
        /// <summary>
        /// Detail section of the report; in ActiveReports the controls placed in a detail section
        /// are printed once for each record the report processes.
        /// </summary>
        private DataDynamics.ActiveReports.Detail detail;
        /// <summary>
        /// Label fields are named by an event prefix followed by Count or Index. Thirteen prefixes
        /// (h, oh, ma, ca, ch, ah, oah, cah, rera, rd, od, oa and a) each get one Count and one
        /// Index label in this unsuffixed set, which runs down to _aIndex with a few text boxes
        /// mixed in.
        /// </summary>
        private DataDynamics.ActiveReports.Label _hCount;
        private DataDynamics.ActiveReports.Label _hIndex;
        private DataDynamics.ActiveReports.Label _ohCount;
        private DataDynamics.ActiveReports.Label _ohIndex;
        /// <summary>
        /// Fields named textBoxN or labelN carry no prefix, and nothing declared here ties them to
        /// a row or set. Their role comes only from where they sit in the report layout, so
        /// renaming or removing one cannot be checked against the prefix scheme.
        /// </summary>
        private DataDynamics.ActiveReports.TextBox textBox5;
        private DataDynamics.ActiveReports.Label _maCount;
        private DataDynamics.ActiveReports.Label _maIndex;
        private DataDynamics.ActiveReports.TextBox textBox10;
        private DataDynamics.ActiveReports.TextBox textBox2;
        private DataDynamics.ActiveReports.TextBox textBox4;
        private DataDynamics.ActiveReports.TextBox textBox7;
        private DataDynamics.ActiveReports.Label _caCount;
        private DataDynamics.ActiveReports.Label _caIndex;
        private DataDynamics.ActiveReports.Label _chCount;
        private DataDynamics.ActiveReports.Label _chIndex;
        private DataDynamics.ActiveReports.TextBox textBox8;
        private DataDynamics.ActiveReports.TextBox textBox9;
        private DataDynamics.ActiveReports.Label _ahCount;
        private DataDynamics.ActiveReports.Label _ahIndex;
        private DataDynamics.ActiveReports.Label _oahCount;
        private DataDynamics.ActiveReports.Label _oahIndex;
        private DataDynamics.ActiveReports.Label _cahCount;
        private DataDynamics.ActiveReports.Label _cahIndex;
        private DataDynamics.ActiveReports.TextBox textBox12;
        private DataDynamics.ActiveReports.Label _reraCount;
        private DataDynamics.ActiveReports.Label _reraIndex;
        private DataDynamics.ActiveReports.TextBox textBox13;
        private DataDynamics.ActiveReports.Label _rdCount;
        private DataDynamics.ActiveReports.Label _rdIndex;
        private DataDynamics.ActiveReports.TextBox textBox14;
        private DataDynamics.ActiveReports.Label _odCount;
        private DataDynamics.ActiveReports.Label _odIndex;
        private DataDynamics.ActiveReports.TextBox textBox15;
        /// <summary>
        /// Two single labels rather than Count/Index pairs, one named for the mean and one for the
        /// minimum oxygen saturation. They have no Sup, Rem, NSup or NRem variants.
        /// </summary>
        private DataDynamics.ActiveReports.Label _meanOxygenSaturation;
        private DataDynamics.ActiveReports.TextBox textBox16;
        private DataDynamics.ActiveReports.Label _minOxygenSaturation;
        private DataDynamics.ActiveReports.TextBox textBox3;
        private DataDynamics.ActiveReports.Label _oaCount;
        private DataDynamics.ActiveReports.Label _oaIndex;
        private DataDynamics.ActiveReports.TextBox textBox1;
        private DataDynamics.ActiveReports.Label _aCount;
        private DataDynamics.ActiveReports.Label _aIndex;
        private DataDynamics.ActiveReports.TextBox textBox6;
        /// <summary>
        /// Sup and Rem variants cover the same thirteen prefixes, and each prefix declares
        /// CountSup, IndexSup, CountRem and IndexRem together. A new prefix needs these four plus
        /// its unsuffixed, NSup and NRem pairs, ten labels in all, or one cell of its row has no
        /// field.
        /// </summary>
        private DataDynamics.ActiveReports.Label _ahCountSup;
        private DataDynamics.ActiveReports.Label _ahIndexSup;
        private DataDynamics.ActiveReports.Label _ahCountRem;
        private DataDynamics.ActiveReports.Label _ahIndexRem;
        private DataDynamics.ActiveReports.Label _aCountSup;
        private DataDynamics.ActiveReports.Label _aIndexSup;
        private DataDynamics.ActiveReports.Label _aCountRem;
        private DataDynamics.ActiveReports.Label _aIndexRem;
        private DataDynamics.ActiveReports.Label _oaCountSup;
        private DataDynamics.ActiveReports.Label _oaIndexSup;
        private DataDynamics.ActiveReports.Label _oaCountRem;
        private DataDynamics.ActiveReports.Label _oaIndexRem;
        private DataDynamics.ActiveReports.Label _maCountSup;
        private DataDynamics.ActiveReports.Label _maIndexSup;
        private DataDynamics.ActiveReports.Label _maCountRem;
        private DataDynamics.ActiveReports.Label _maIndexRem;
        private DataDynamics.ActiveReports.Label _caCountSup;
        private DataDynamics.ActiveReports.Label _caIndexSup;
        private DataDynamics.ActiveReports.Label _caCountRem;
        private DataDynamics.ActiveReports.Label _caIndexRem;
        private DataDynamics.ActiveReports.Label _hCountSup;
        private DataDynamics.ActiveReports.Label _hIndexSup;
        private DataDynamics.ActiveReports.Label _hCountRem;
        private DataDynamics.ActiveReports.Label _hIndexRem;
        private DataDynamics.ActiveReports.Label _ohCountSup;
        private DataDynamics.ActiveReports.Label _ohIndexSup;
        private DataDynamics.ActiveReports.Label _ohCountRem;
        private DataDynamics.ActiveReports.Label _ohIndexRem;
        private DataDynamics.ActiveReports.Label _chCountSup;
        private DataDynamics.ActiveReports.Label _chIndexSup;
        private DataDynamics.ActiveReports.Label _chCountRem;
        private DataDynamics.ActiveReports.Label _chIndexRem;
        private DataDynamics.ActiveReports.Label _oahCountSup;
        private DataDynamics.ActiveReports.Label _oahIndexSup;
        private DataDynamics.ActiveReports.Label _oahCountRem;
        private DataDynamics.ActiveReports.Label _oahIndexRem;
        private DataDynamics.ActiveReports.Label _cahCountSup;
        private DataDynamics.ActiveReports.Label _cahIndexSup;
        private DataDynamics.ActiveReports.Label _cahCountRem;
        private DataDynamics.ActiveReports.Label _cahIndexRem;
        private DataDynamics.ActiveReports.Label _reraCountSup;
        private DataDynamics.ActiveReports.Label _reraIndexSup;
        private DataDynamics.ActiveReports.Label _reraCountRem;
        private DataDynamics.ActiveReports.Label _reraIndexRem;
        private DataDynamics.ActiveReports.Label _rdCountSup;
        private DataDynamics.ActiveReports.Label _rdIndexSup;
        private DataDynamics.ActiveReports.Label _rdCountRem;
        private DataDynamics.ActiveReports.Label _rdIndexRem;
        private DataDynamics.ActiveReports.Label _odCountSup;
        private DataDynamics.ActiveReports.Label _odIndexSup;
        private DataDynamics.ActiveReports.Label _odCountRem;
        private DataDynamics.ActiveReports.Label _odIndexRem;
        /// <summary>
        /// Numbered labels without a prefix; their numbers are not consecutive and are spread over
        /// this and a later block.
        /// </summary>
        private DataDynamics.ActiveReports.Label label5;
        private DataDynamics.ActiveReports.Label label6;
        private DataDynamics.ActiveReports.Label label12;
        private DataDynamics.ActiveReports.Label label21;
        private DataDynamics.ActiveReports.Label label1;
        /// <summary>
        /// NSup variants, again one Count and one Index for each of the thirteen prefixes. Here
        /// pairs are not kept together: _chIndexNSup precedes _chCountNSup, and the oah through od
        /// counts come before their indexes. Field order has no effect in C#, so locate fields by
        /// name rather than by neighbour when editing.
        /// </summary>
        private DataDynamics.ActiveReports.Label _ahCountNSup;
        private DataDynamics.ActiveReports.Label _ahIndexNSup;
        private DataDynamics.ActiveReports.Label _aCountNSup;
        private DataDynamics.ActiveReports.Label _aIndexNSup;
        private DataDynamics.ActiveReports.Label _oaCountNSup;
        private DataDynamics.ActiveReports.Label _oaIndexNSup;
        private DataDynamics.ActiveReports.Label _maCountNSup;
        private DataDynamics.ActiveReports.Label _maIndexNSup;
        private DataDynamics.ActiveReports.Label _caCountNSup;
        private DataDynamics.ActiveReports.Label _caIndexNSup;
        private DataDynamics.ActiveReports.Label _hCountNSup;
        private DataDynamics.ActiveReports.Label _hIndexNSup;
        private DataDynamics.ActiveReports.Label _ohCountNSup;
        private DataDynamics.ActiveReports.Label _chIndexNSup;
        private DataDynamics.ActiveReports.Label _chCountNSup;
        private DataDynamics.ActiveReports.Label _ohIndexNSup;
        private DataDynamics.ActiveReports.Label _oahCountNSup;
        private DataDynamics.ActiveReports.Label _cahCountNSup;
        private DataDynamics.ActiveReports.Label _reraCountNSup;
        private DataDynamics.ActiveReports.Label _rdCountNSup;
        private DataDynamics.ActiveReports.Label _odCountNSup;
        private DataDynamics.ActiveReports.Label _oahIndexNSup;
        private DataDynamics.ActiveReports.Label _cahIndexNSup;
        private DataDynamics.ActiveReports.Label _reraIndexNSup;
        private DataDynamics.ActiveReports.Label _rdIndexNSup;
        private DataDynamics.ActiveReports.Label _odIndexNSup;
        /// <summary>
        /// NRem variants for the same thirteen prefixes, declared as Count then Index for each
        /// prefix. This completes the five label sets per prefix.
        /// </summary>
        private DataDynamics.ActiveReports.Label _ahCountNRem;
        private DataDynamics.ActiveReports.Label _ahIndexNRem;
        private DataDynamics.ActiveReports.Label _aCountNRem;
        private DataDynamics.ActiveReports.Label _aIndexNRem;
        private DataDynamics.ActiveReports.Label _oaCountNRem;
        private DataDynamics.ActiveReports.Label _oaIndexNRem;
        private DataDynamics.ActiveReports.Label _maCountNRem;
        private DataDynamics.ActiveReports.Label _maIndexNRem;
        private DataDynamics.ActiveReports.Label _caCountNRem;
        private DataDynamics.ActiveReports.Label _caIndexNRem;
        private DataDynamics.ActiveReports.Label _hCountNRem;
        private DataDynamics.ActiveReports.Label _hIndexNRem;
        private DataDynamics.ActiveReports.Label _ohCountNRem;
        private DataDynamics.ActiveReports.Label _ohIndexNRem;
        private DataDynamics.ActiveReports.Label _chCountNRem;
        private DataDynamics.ActiveReports.Label _chIndexNRem;
        private DataDynamics.ActiveReports.Label _oahCountNRem;
        private DataDynamics.ActiveReports.Label _oahIndexNRem;
        private DataDynamics.ActiveReports.Label _cahCountNRem;
        private DataDynamics.ActiveReports.Label _cahIndexNRem;
        private DataDynamics.ActiveReports.Label _reraCountNRem;
        private DataDynamics.ActiveReports.Label _reraIndexNRem;
        private DataDynamics.ActiveReports.Label _rdCountNRem;
        private DataDynamics.ActiveReports.Label _rdIndexNRem;
        private DataDynamics.ActiveReports.Label _odCountNRem;
        private DataDynamics.ActiveReports.Label _odIndexNRem;
        /// <summary>
        /// Line controls line1 to line16, all sixteen present but declared out of numeric order;
        /// they are drawing elements with no text to fill.
        /// </summary>
        private DataDynamics.ActiveReports.Line line1;
        private DataDynamics.ActiveReports.Line line3;
        private DataDynamics.ActiveReports.Line line6;
        private DataDynamics.ActiveReports.Line line9;
        private DataDynamics.ActiveReports.Line line10;
        private DataDynamics.ActiveReports.Line line5;
        private DataDynamics.ActiveReports.Line line2;
        private DataDynamics.ActiveReports.Line line4;
        /// <summary>
        /// Another prefixless text box and a run of numbered labels; like the others, their meaning
        /// comes from layout position alone.
        /// </summary>
        private DataDynamics.ActiveReports.TextBox textBox18;
        private DataDynamics.ActiveReports.Label label2;
        private DataDynamics.ActiveReports.Label label3;
        private DataDynamics.ActiveReports.Label label4;
        private DataDynamics.ActiveReports.Label label7;
        private DataDynamics.ActiveReports.Label label8;
        private DataDynamics.ActiveReports.Label label9;
        private DataDynamics.ActiveReports.Line line7;
        private DataDynamics.ActiveReports.Line line8;
        private DataDynamics.ActiveReports.Line line11;
        private DataDynamics.ActiveReports.Line line12;
        private DataDynamics.ActiveReports.Line line13;
        private DataDynamics.ActiveReports.Line line14;
        private DataDynamics.ActiveReports.Line line15;
        private DataDynamics.ActiveReports.Line line16;
        /// <summary>
        /// Five d-band rows, each a Count and Index pair: d95, d90, d85, d80 and dLt80. Unlike the
        /// event prefixes they have no Sup, Rem, NSup or NRem variants, so code that walks all
        /// variants per prefix must not expect them here.
        /// </summary>
        private DataDynamics.ActiveReports.Label _d95Count;
        private DataDynamics.ActiveReports.Label _d95Index;
        private DataDynamics.ActiveReports.Label _d90Count;
        private DataDynamics.ActiveReports.Label _d90Index;
        private DataDynamics.ActiveReports.Label _d85Count;
        private DataDynamics.ActiveReports.Label _d85Index;
        private DataDynamics.ActiveReports.Label _d80Count;
        private DataDynamics.ActiveReports.Label _d80Index;
        private DataDynamics.ActiveReports.Label _dLt80Count;
        private DataDynamics.ActiveReports.Label _dLt80Index;

        /// <summary>
        /// Parameterless constructor, so the part can be created with new; it does nothing besides
        /// running InitializeComponent.
        /// </summary>
        public AasmRespiratoryEvents()
        {
            // Fields that are never assigned stay null, so any code added to this constructor that
            // touches a control belongs after this call, not before it.
            InitializeComponent();
        }

        /// <summary>
        /// Auto-property with a public setter and no validation: it is null until a caller assigns
        /// it, and a later assignment simply replaces the earlier value.
        /// </summary>
        public IReportContext Context { get; set; }

        /// <summary>
        /// Read-only and fixed: the getter has no state behind it, so every read returns false and
        /// there is no setter to change it.
        /// </summary>
        public bool KeepWithNext
        {
            get { return false; }
        }

        /// <summary>
        /// Same pattern as Context: a plain get/set holder that is null until set. The type is
        /// written with its full namespace because the using directives at the top do not import
        /// BraneRix.Statistics.
        /// </summary>
        public BraneRix.Statistics.StatsInPeriod StatsInPeriod { get; set; }        
    }
}
