/*
 * Carries either an error message for ExportError or a progress value; the parameterless
 * constructor leaves both unset.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public sealed class ExportEventArgs : EventArgs
    {
        public ExportEventArgs()
        {
        }

        public ExportEventArgs(double progress)
        {
            Progress = progress;
        }

        public string ErrorMessage { get; set; }

        public double Progress { get; set; }
    }
}
