using System;
using System.IO;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer.CommandLineHandlers.FileOpenCommandlLineHandler {
    class FileOpenCommandLineHandler : ICommandLineHandler {

        #region ICommandLineHandler Members

        /// <summary>
        /// Returns Activation.Any since 'OpenFile' can be a process initializer or
        /// a application update function (i.e. for Explorer integration)
        /// </summary>
        public BraneRix.ComponentModel.CommandlineActivation Activation {
            // Accepted on any instance, so a running viewer can also be handed a folder to open.
            get { return CommandlineActivation.Any; }
        }

        /// <summary>
        /// Determines whether the current command-line arguments is the special file open argument.
        /// Returns true when the file/path in question exists.
        /// </summary>
        /// <param name="args">Arguments.</param>
        /// <returns>a Boolean value indicating whether the current command-line arguments is the special 'OpenFile' argument.</returns>
        public bool CanHandle(string[] args) {
            if (args == null || args.Length == 0)
                return false;

            // see if the args represent a path
            // if we have a switch, return false
            if (args.Length > 0) {
                // A leading slash or dash means a switch, which other handlers own.
                if (args[0].StartsWith("/") || args[0].StartsWith("-"))
                    return false;
            }

            // otherwise build path/file info
            string path = GetPath(args);
            return Directory.Exists(path);
        }

        public CommandDescription Description {
            get { return null; }
        }

        /// <summary> Activates this instance </summary>
        /// <param name="state">State of this Application.</param>
        /// <param name="info">Information about the command line arguments (only supplied for first-instance activation)</param>
        public void Activate(object state, CommandActivationInfo info, params string[] args) {
            // State must be the application; anything else leaves the call without effect.
            if (state == null)
                return;

            if (state is BraneRix.ComponentModel.IApplication) {
                BraneRix.ComponentModel.IApplication app = state as BraneRix.ComponentModel.IApplication;
                string path = GetPath(args);
                // Checked again because the folder may have vanished between CanHandle and
                // activation.
                if(Directory.Exists(path))
                    app.Open(path);
            }
        }

        #endregion

        /// <summary>
        /// Arguments are rejoined with single spaces so an unquoted path containing blanks survives
        /// splitting, e.g. "C:\My", "Data" becomes "C:\My Data".
        /// </summary>
        string GetPath(string[] args) {
            if (args == null || args.Length == 0)
                return string.Empty;

            string path = string.Empty;
            foreach (string arg in args)
                path = path + arg + " ";
            path = path.TrimEnd(' ');  // trim trailing blank
            // convert path to directory name
            if (!string.IsNullOrEmpty(path)) {
                DirectoryInfo di = new DirectoryInfo(path);
                // A name without an extension is taken as a folder; otherwise its parent folder is
                // used, so passing a file opens the folder holding it.
                if (string.IsNullOrEmpty(di.Extension))
                    path = di.FullName;
                else
                    path = Path.GetDirectoryName(path);
            }

            return path;
        }
    }
}
