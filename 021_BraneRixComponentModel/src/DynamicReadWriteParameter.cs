/*
 * Adds a write path to the function-backed parameter: reads still go through the base evaluator,
 * while SetValue forwards to a separate caller-supplied handler.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class DynamicReadWriteParameter : DynamicParameter, IWritableWorkspaceParameter
    {
        private DynamicReadWriteParameter.SetValueHandler _writeDelegate;

        public DynamicReadWriteParameter(Func<IWorkspace, object> readDelegate, 
            SetValueHandler writeDelegate)
            : base(readDelegate)
        {
            _writeDelegate = writeDelegate;
        }

        public void SetValue(IWorkspace workspace, object value)
        {
            // If no write handler was given, SetValue does nothing instead of throwing.
            if (_writeDelegate != null) 
                _writeDelegate(workspace,value);
        }

        public delegate void SetValueHandler(IWorkspace workspace, object value);


        public override bool CanWrite
        {
            get { return true; }
        }
    }
}
