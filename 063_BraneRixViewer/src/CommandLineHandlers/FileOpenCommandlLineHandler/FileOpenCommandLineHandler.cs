/*
 * Opens a folder given on the command line through IApplication.Open, at DependentInstance
 * activation level. The arguments are joined with spaces, so a path with spaces that arrives
 * unquoted is rebuilt. A path with an extension is reduced to its folder. CanHandle rejects a
 * first argument that looks like a switch and accepts only when the resulting folder exists.
 * Activate checks the folder again before opening it.
 */
namespace BraneRix.Viewer.CommandLineHandlers.FileOpenCommandlLineHandler
{
    using System;
    using System.IO;
	using BraneRix.ComponentModel;

	class FileOpenCommandLineHandler : ICommandLineHandler
	{
		#region ICommandLineHandler Members

		public CommandlineActivation Activation { get { return CommandlineActivation.DependentInstance; } }

		public bool CanHandle(string[] args)
		{
            if (args == null || args.Length == 0)
                return false;

            if (args.Length > 0)
            {
                // Arguments such as "/gdt" or "-x" are left to the switch-based handlers.
                if (args[0].StartsWith("/") || args[0].StartsWith("-"))
                    return false;
            }
            string path = this.GetPath(args);
			return Directory.Exists(path);
		}

		public CommandDescription Description { get { return null; } }

		public void Activate(object state, CommandActivationInfo info,params string[] args)
		{
			if (state == null)
				return;

			if (state is IApplication)
			{
			    IApplication app = state as IApplication;
                string path = this.GetPath(args);
				// The folder is checked again here because Activate can run separately from
				// CanHandle.
				if (Directory.Exists(path))
				{
					app.Open(path);
				}
			}
		}

        private string GetPath(string[] args)
        {
            if (args == null || args.Length == 0)
                return string.Empty;
            string path = string.Empty;
            foreach (string arg in args)
            {
                // For example, ["C:\My", "Data\rec.edf"] becomes "C:\My Data\rec.edf". It has the
                // extension ".edf", so the result is "C:\My Data".
                path = path + arg + " ";
            }
            path = path.TrimEnd(' ');
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryInfo info = new DirectoryInfo(path);
                // The test uses the name's extension only. A folder name containing a dot, such as
                // "C:\v1.2", is treated as a file and yields "C:\".
                if (string.IsNullOrEmpty(info.Extension))
                {
                    // FullName resolves a relative path against the current directory.
                    path = info.FullName;
                }
                else
                {
                    path = Path.GetDirectoryName(path);
                }
            }
            return path;
        }
		#endregion
	}
}
