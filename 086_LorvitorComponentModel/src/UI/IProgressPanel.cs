/*
 * Declares a disposable progress panel with info text, start, stop and bring-to-front.
 */
using System;

namespace Lorvitor.ComponentModel.UI
{
    public interface IProgressPanel : IDisposable
    {
        string Info { get; set; }
        void StartProgress(EventArgs e);
        void StopProgress();
        void BringToFront();
    }
}
