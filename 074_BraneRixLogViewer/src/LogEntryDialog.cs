/*
 * Shows the details of a single log entry in a fixed-size dialog. The constructor only stores the
 * entry, and the Load handler later copies its time stamp, user, message, level, data and category
 * into text boxes.
 */
using System;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using ILogEntry = BraneRix.ComponentModel.ILogEntry;
using BraneRix.ComponentModel.Resources;

namespace BraneRix.LogViewer
{
    public partial class LogEntryDialog : Form
    {
        readonly ILogEntry _entry = null;

        public LogEntryDialog(ILogEntry entry)
        {
            InitializeComponent();

            _entry = entry;
        }

        private void LogEntryDialog_Load(object sender, EventArgs e)
        {
            // A null entry leaves every box empty. This happens when the control passes a list
            // item whose Tag is not an ILogEntry, because its "as" cast yields null.
            if (_entry != null)
            {
                _timeTextbox.Text = _entry.TimeStamp.ToString();
                _userTextbox.Text = _entry.User;
                _messageTextbox.Text = _entry.Message;
                _levelTextbox.Text = _entry.Level.ToString();
                _dataTextbox.Text = _entry.Data;
                _categoryTextbox.Text = _entry.Category;
            }
        }
    }
}
