/*
 * Registers a spectrogram chart whose drawing is done entirely by the Lorvitor.ChartingLib
 * spectrogram. Its settings are edited in SpectogramEditorForm and stored by rewriting the frame's
 * name through CalculateName.
 */
using System.Drawing;
using System.Windows.Forms;

using TXTextControl;
using TXTextControl.DataVisualization;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using Lorvitor.ChartingLib;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.TXReportingSheets.Charts
{
    internal class SpectogramChart : TXChart<SpectrogramChartData>
    {

        /// <summary>
        /// Single instance returned by every CreateEmptyData call.
        /// </summary>
        private SpectrogramChartData _data = new SpectrogramChartData();

        /// <summary>
        /// Returns null when no workspace is loaded, when no group name is stored, or when the name
        /// matches no group; otherwise it returns the result of searching the recording's signals
        /// for that group.
        /// </summary>
        private ISignal FindSelectedSignal(IWorkspace workspace)
        {
            //-- can not select anything if no workspace loaded
            if (!workspace.IsLoaded)
            {
                return null;
            }

            //-- find the selected group
            ISignalGroup selectedGroup = null;
            if (!string.IsNullOrEmpty(_data.InputSignalGroup))
            {
                selectedGroup = workspace.Application.SignalTypes.Groups.Find(_data.InputSignalGroup);
            }

            //-- return the first signal that belongs to this group
            return selectedGroup != null ?
                workspace.Recording.Signals.FindInGroup(selectedGroup) : null;
        }

        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
            // Fully qualified because this class has the same name as the library type it calls.
            Lorvitor.ChartingLib.SpectogramChart.DrawContents(canvas, size, definition, workspace);

        }

        public override string Label
        {
            get { return Strings.Spectrogram; }
        }

        public override string Id
        {
            get { return "Spectrogram"; }
        }

        public override string Category
        {
            get { return Strings.Charts; }
        }

        public override bool HasSettings
        {
            get { return true; }
        }

        /// <summary>
        /// Reads the settings from the frame name, which gives null when the name has fewer than
        /// three ';' parts. Only on OK does it apply the form and store CalculateName's result back
        /// in frame.Name, so Cancel leaves the frame unchanged.
        /// </summary>
        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace)
        {
            //-- get data
            SpectrogramChartData data = GetDataObject(frame.Name);

            using (SpectogramEditorForm form = new SpectogramEditorForm(data))
            {
                form.StartPosition = FormStartPosition.CenterScreen;
                if (form.ShowDialog(control) == DialogResult.OK)
                {
                    form.Apply();
                    //-- save
                    frame.Name = CalculateName(data);
                }
            }
        }

        public override void UpdateEditor(Panel panel, ChartFrame frame, IWorkspace workspace)
        {
        }

        public override bool AutoFitToWidth
        {
            get { return true; }
        }

        public override ChartDataBase CreateEmptyData()
        {
            return _data;
        }
    }
}
