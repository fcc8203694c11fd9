/*
 * Base class for formatting editors that work on one ISignalView. The default CanEditObject stores
 * the cast result, so SignalView is null after a non-signal object. ApplyChanges and UpdateUI do
 * nothing unless a subclass overrides them.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Core {
    public abstract class BaseSignalFormattingEditor : IFormattingEditor {
        private ISignalView _signalView;

        public abstract string Name { get; }
        public abstract UserControl CreateUI(IWorkspace workspace);

        public virtual void ApplyChanges() {}
        
        public virtual void UpdateUI(){}

        public virtual bool CanEditObject(object editObject) {
            _signalView = editObject as ISignalView;
            return _signalView != null;
        }

        public ISignalView SignalView {
            get { return _signalView; }
            set { _signalView = value; }
        }
    }
}
