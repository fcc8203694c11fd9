/*
 * Adapts four caller-supplied callbacks to ILogger: one writer each for info, warning and error
 * text, plus a line-break action. Every message first triggers the line break, then is formatted
 * with its optional category and a level suffix and handed to the matching writer. A shared flag
 * records whether anything was written since the last WriteIsWaiting call, which decides whether
 * that call starts a fresh line.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class GenericLogger : ILogger
    {
        public GenericLogger(WriteOutDelegate info, WriteOutDelegate warning, WriteOutDelegate error, Action newLine)
        {
            _info = info;
            _warning = warning;
            _error = error;
            _newLine = newLine;
        }

        public delegate void WriteOutDelegate(string message);

        private readonly Action _newLine;
        private readonly WriteOutDelegate _info;
        private readonly WriteOutDelegate _warning;
        private readonly WriteOutDelegate _error;

        private bool _waiting = false;

        private void Write(string message, string category, string extra, WriteOutDelegate writer)
        {
            _waiting = true;

            _newLine.Invoke();

            // Example: Error("Disk full", "io") passes extra "error", so cat is " in ERROR" and
            // the text is "Disk full (io) in ERROR"; Info passes an empty extra and gets no
            // suffix.
            var cat = string.IsNullOrEmpty(extra)?string.Empty:string.Format(" in {0}", extra.ToUpper());
            var cont = string.IsNullOrEmpty(category) ?
                    string.Format("{0}{1}", message, cat) :
                    string.Format("{0} ({1}){2}", message, category, cat);

            writer.Invoke(cont);
        }

        public void Info(string message, string category, object data)
        {
            Write(message, category, string.Empty, _info);
        }

        /// <summary>
        /// Open and Close do nothing; the logger works straight after construction, and IsOpen
        /// reports true throughout.
        /// </summary>
        public void Open()
        {
        }

        public void Close()
        {
        }

        public void Info(string message, string category)
        {
            Info(message, category, null);
        }

        /// <summary>
        /// The shorter overloads forward with null for category or data; a null category drops the
        /// parenthesised part of the text.
        /// </summary>
        public void Info(string message, object data) { Info(message, null, data); }
        public void Info(string message) { Info(message, null, null); }

        public void Warning(string message, string category, object data)
        {
            Write(message, category, " (alert)", _warning);
        }

        public void Warning(string message, string category) { Warning(message, category, null); }
        public void Warning(string message, object data) { Warning(message, null, data); }
        public void Warning(string message) { Warning(message, null, null); }

        public void Error(string message, string category, object data)
        {
            Write(message, category, "error", _error);
        }

        public void Error(string message, string category) { Error(message, category, null); }
        public void Error(string message, object data) { Error(message, null, data); }
        public void Error(string message) { Error(message, null, null); }

        public bool IsOpen
        {
            get { return true; }
        }

        /// <summary>
        /// After a message, writes "...waiting..." on a new line; repeated calls with no message in
        /// between each append ". ", so idle stretches show as a growing row of dots.
        /// </summary>
        public void WriteIsWaiting()
        {
            if (_waiting)
            {
                _newLine.Invoke();
                _info.Invoke("...waiting...");
            }
            else
            {
                _info.Invoke(". ");
            }
            _waiting = false;
        }
    }
}
