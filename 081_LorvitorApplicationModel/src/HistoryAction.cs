/*
 * Base for undoable steps: subclasses must supply Undo, Redo calls Undo unless overridden, Name
 * falls back to the runtime class name, CanUndo is true, and MergeAction refuses every merge.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public abstract class HistoryAction
    {
        public abstract void Undo(IWorkspace workspace);

        public virtual void Dispose() {}

        // By default the redo is undo
        public virtual void Redo(IWorkspace workspace)
        {
            this.Undo(workspace);
        }

        public virtual string Name { get { return this.GetType().Name; } }

        public virtual bool CanUndo { get { return true; } }

        public virtual bool MergeAction(HistoryAction action) { return false; }
    }
}
