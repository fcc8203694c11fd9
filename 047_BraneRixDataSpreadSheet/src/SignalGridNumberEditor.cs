/*
 * Edits the NumberFormat of the active column. It offers itself only for columns carrying a
 * NumberFormat, creates a SignalGridNumberEditorUI bound to itself and forwards ApplyChanges to
 * that control.
 */
using Lorvitor.ApplicationModel;
using System.Windows.Forms;

namespace BraneRix.DataSpreadSheet
{
    public class SignalGridNumberEditor : SignalGridEditor
    {
        SignalGridNumberEditorUI _control;
        
        public SignalGridNumberEditor()
        {        
        }

        #region SignalGridEditor Members...

        /// <summary>
        /// Null when no column has been recorded or when the recorded column holds no NumberFormat.
        /// </summary>
        public NumberFormat NumberFormat
        {
            get
            {
                if (this.ActiveColumn != null)
                    return (this.ActiveColumn.GetFormat(typeof(NumberFormat)) as NumberFormat);
                else
                    return null;
            }
        }
        protected override bool IsVisible(Column column)
        {
            if (column.HasFormat(typeof(NumberFormat)))
                return true;
            else
                return false;
        }


        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new SignalGridNumberEditorUI(this);
            return _control;
        }

        #endregion

        #region IFormattingEditor Members...

        public override string Name
        {
            get
            {
                return Resources.Strings.SignalGridNumberEditorName;
            }
        }

        /// <summary>
        /// CreateUI must have run first, because the call goes to the control it stored.
        /// </summary>
        public override void ApplyChanges()
        {
            this._control.ApplyChanges();
        }

        #endregion
    }


}
