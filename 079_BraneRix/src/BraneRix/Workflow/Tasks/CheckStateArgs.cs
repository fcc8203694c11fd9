/*
 * Carries a validation verdict that starts as valid; a ValidateStep handler sets Valid to false to
 * veto a check change.
 */
using System;

namespace BraneRix.Workflow.Tasks
{
    public class CheckStateArgs:EventArgs
    {
        private bool _valid = true;
        public CheckStateArgs()
        {
        }
        public bool Valid {get{return _valid;} set{_valid = value;}}
    }
}
