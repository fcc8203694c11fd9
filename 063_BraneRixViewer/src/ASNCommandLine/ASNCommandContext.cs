/*
 * Holds the state of one command-line ASN export run: the application and workspace it opened, and
 * an XML error log. OpenErrorLog starts the log file and its "errors" root. Each WriteError call
 * appends one "error" element. CloseErrorLog ends the root and the file. WriteError does nothing
 * until a log is open, so errors raised before OpenErrorLog are not recorded. Close shuts the
 * workspace before the application, and skips either one if it is null.
 */
using System.Text;
using System.Xml;
using System.IO;

using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.Viewer.ASNCommandLine
{
    class ASNCommandContext
    {
        XmlTextWriter _writer;

        internal IApplication Application { get; set; }
        internal IWorkspace Workspace { get; set; }

        internal void Close()
        {
            if (Workspace != null)
            {
                Workspace.Close();
            }
            if (Application != null)
            {
                Application.Close();
            }
        }

        internal void WriteError(int code, string comment, string stack)
        {
            if (_writer != null)
            {
                _writer.WriteStartElement("error");
                _writer.WriteElementString("code", code.ToString());
                _writer.WriteElementString("comment", comment);
                _writer.WriteElementString("stack", stack);
                _writer.WriteEndElement();
            }
        }
        internal void OpenErrorLog(string path)
        {
            // The log sits beside the destination file, named after it. For example,
            // "C:\out\rec.edf" gives "C:\out\rec_ErrorLog.xml".
            string xmlPath = Path.Combine(Path.GetDirectoryName(path),
                                        Path.GetFileNameWithoutExtension(path) + "_ErrorLog.xml");
            XmlTextWriter writer = null;
            try
            {
                
                writer = new XmlTextWriter(xmlPath, Encoding.UTF8);
                _writer = writer;
                _writer.WriteStartDocument();
                _writer.WriteStartElement("errors");
            }
            catch
            {
                // Any failure here is swallowed. A writer that was already created is closed.
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Call this once, after the last WriteError. Ending the "errors" root is what keeps the
        /// file well-formed XML.
        /// </summary>
        internal void CloseErrorLog()
        {
            if (_writer != null)
            {
                _writer.WriteEndElement();
                _writer.WriteEndDocument();
                _writer.Close();
            }
        }
    }
}
