/*
 * Declares what a command-line run works through: settings, application, workspace and device
 * information as settable properties, plus members for closing, console output, warnings, errors
 * and opening a recording.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Lorvitor.ApplicationModel {
	using Lorvitor.ApplicationModel;
	using Lorvitor.ComponentModel;

	public interface ILorvitorCommandContext {
		LorvitorCommandLineSettings Settings { get; set; }
		IApplication Application { get; set; }
		IWorkspace Workspace { get; set; }
		DownloadDeviceInformation DownloadDeviceInformation { get; set; }

		Task Close();

		/// <summary>
		/// Each tuple pairs an integer code with a message, the same two values that
		/// WriteErrorAndReturn takes one at a time.
		/// </summary>
		bool WriteErrorsAndReturn(IEnumerable<(int, string)> failures);
		bool WriteErrorAndReturn(int code, string message);
		void WriteWarning(string comment);
		void WriteError(int code, string comment, string stack = "");
		void WriteToConsole(string text);
		Task<bool> OpenRecording();
	}

}
