/*
 * A workspace parameter whose value is not stored but computed on every request by a
 * caller-supplied function of the workspace; a null function makes it read as null.
 */
using System;
using BraneRix.ComponentModel.Resources;

namespace BraneRix.ComponentModel
{
    public class DynamicParameter : WorkspaceParameter
    {
        private readonly Func<IWorkspace, object> _evaluator;

        public DynamicParameter(Func<IWorkspace, object> evaluator)
        {
            _evaluator = evaluator;
        }

        public override object GetValue(IWorkspace workspace)
        {
            if(_evaluator == null)
                return null;
            return _evaluator(workspace);
        }

        public override string GetValueAsString(IWorkspace workspace)
        {
            object o = GetValue(workspace);
            if (o == null)
                return Strings.NotAvailable;
            // Doubles are shown with one decimal place, so 12.34 becomes "12.3" in the current
            // culture; other values use their own ToString.
            if (o is double)
            {
                return string.Format("{0:F1}", o);
            }
            return o.ToString();
        }
    }
}
