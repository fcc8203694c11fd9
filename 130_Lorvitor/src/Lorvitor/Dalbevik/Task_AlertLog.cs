using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.Cloud;

namespace Lorvitor.Dalbevik
{
    /// <summary>
    /// The cloud connection messages window (WorkspaceWindow.OpenCloudConnectionMessages). Written from
    /// its caller (no part held it, and no part keeps a history of the messages): DisplayAlertLog shows a modal list
    /// that logs, with the time, each cloud information message and connection status change the application's
    /// observable connection raises while it is open (nothing when the application has no cloud connection).
    /// </summary>
    public sealed class Task_AlertLog : IDisposable
    {
        private readonly Form _form;
        private readonly ListBox _messages;
        private IObservableConnection _connection;

        public Task_AlertLog()
        {
            _messages = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };
            _form = new Form
            {
                Text = System.Windows.Forms.Application.ProductName,
                ClientSize = new Size(520, 300),
                ShowInTaskbar = false,
                MinimizeBox = false,
                StartPosition = FormStartPosition.CenterParent,
            };
            _form.Controls.Add(_messages);
        }

        public void DisplayAlertLog(IWin32Window owner, IWorkspace workspace)
        {
            _connection = workspace?.Application?.ObservableConnection;
            if (_connection != null)
            {
                _connection.CloudInformationUpdate += OnCloudInformationUpdate;
                _connection.ConnectionStatusChanged += OnConnectionStatusChanged;
            }

            try
            {
                _form.ShowDialog(owner);
            }
            finally
            {
                if (_connection != null)
                {
                    _connection.CloudInformationUpdate -= OnCloudInformationUpdate;
                    _connection.ConnectionStatusChanged -= OnConnectionStatusChanged;
                }
            }
        }

        private void OnCloudInformationUpdate(object sender, ICloudInformationEventArgs e) => Add(e.Type + ": " + e.Text);

        private void OnConnectionStatusChanged(object sender, ConnectionChangedEventArgs e) => Add(e.Status + ": " + e.Text);

        // The connection raises its events from its own threads; the list is filled on the window's thread.
        private void Add(string message)
        {
            if (_form.IsDisposed || !_form.IsHandleCreated)
                return;
            _form.BeginInvoke(new Action(() => _messages.Items.Add(DateTime.Now.ToString("T") + "  " + message)));
        }

        public void Dispose() => _form.Dispose();
    }
}
