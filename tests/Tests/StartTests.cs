using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    // The README's start run by out/Dalbevik.exe as a process on a fresh machine: the build's default settings database
    // (out/Incoming) is put where an installer leaves it and installed by /upgrade; Program.Main then initialises data and
    // settings, adds the workspace and constructs the main window, whose licence check (SplashControl's
    // LicenseManager.Validate) refuses, and the program shows its licence warning. The program logs no line for the refusal
    // nor the warning: Mono's trace shows them (the LicenseException and the calls of MessageBoxEx). The warning waits for
    // its OK (then the program exits), so the process is ended here.
    public class StartTests
    {
        // out/tests/Tests.dll (its CodeBase: xunit runs a shadow copy) -> out/
        static readonly string OutDir = Path.GetDirectoryName(Path.GetDirectoryName(new Uri(typeof(StartTests).Assembly.CodeBase).LocalPath));

        static Process Mono(string root, string args, DataReceivedEventHandler output)
        {
            var start = new ProcessStartInfo("mono", args)
            {
                WorkingDirectory = OutDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["PROGRAMDATA"] = Path.Combine(root, "pd");
            start.EnvironmentVariables["LOCALAPPDATA"] = Path.Combine(root, "lad");
            start.EnvironmentVariables["HOME"] = root;
            foreach (var name in new[] { "MONO_IOMAP", "NGENCOMMONCONFIGURATIONPATH", "NGENCONFIGURATIONPATH", "NGENRECORDINGLIBRARYPATH" })
                start.EnvironmentVariables.Remove(name);
            var process = new Process { StartInfo = start };
            process.OutputDataReceived += output;
            process.ErrorDataReceived += output;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        [Fact]
        public void Start_runs_to_the_main_window_whose_licence_check_refuses()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-start-" + Guid.NewGuid().ToString("N"));
            var global = Path.Combine(root, "pd") + @"\TelmeTec\Dalbevik";
            var output = new StringBuilder();
            var warned = new ManualResetEventSlim();
            DataReceivedEventHandler collect = (s, e) =>
            {
                lock (output) output.AppendLine(e.Data);
                // the warning made, shown
                if (e.Data != null && e.Data.Contains("ENTER: Lorvitor.SystemUI.MessageBoxEx:ShowForm")) warned.Set();
            };
            try
            {
                // the installer's part: the new database into Incoming, then /upgrade (an administrator's: root here) installs it
                foreach (var file in Directory.GetFiles(Path.Combine(OutDir, "Incoming"), "*", SearchOption.AllDirectories))
                {
                    var to = Path.Combine(global, "Incoming", file.Substring(Path.Combine(OutDir, "Incoming").Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(file, to);
                }
                using (var upgrade = Mono(root, "Dalbevik.exe /upgrade /q", collect))
                {
                    Assert.True(upgrade.WaitForExit(120000), "Dalbevik.exe /upgrade did not end");
                }
                Assert.True(File.Exists(Path.Combine(global, "Dalbevik.en.ndb")), output.ToString());

                using (var start = Mono(root, "--trace=E:System.ComponentModel.LicenseException,T:Lorvitor.SystemUI.MessageBoxEx Dalbevik.exe", collect))
                {
                    var seen = SpinWait.SpinUntil(() => warned.IsSet || start.HasExited, 120000) && warned.Wait(1000);
                    // the warning holds the program until it is closed
                    var open = seen && !start.WaitForExit(2000);
                    if (!start.HasExited) start.Kill();
                    start.WaitForExit();
                    var log = File.ReadAllText(Path.Combine(root, "lad", "Lorvitor", "Dalbevik", "Logs", "Dalbevik.log"));
                    string trace;
                    lock (output) trace = output.ToString();
                    Assert.True(open, trace + log);
                    var at = 0;
                    foreach (var step in new[] { "Initializing application", "Copy the settings and continue", "Application.Run", "Add toplevel form WorkspaceWindow" })
                    {
                        at = log.IndexOf(step, at, StringComparison.Ordinal);
                        Assert.True(at >= 0, step + " not logged in order:\n" + log);
                    }
                    at = trace.IndexOf("EXCEPTION handling: System.ComponentModel.LicenseException", StringComparison.Ordinal);
                    Assert.True(at >= 0, trace);
                    Assert.Contains("LicenseManager.Validate", trace.Substring(at));
                    Assert.Contains("BraneRix.Viewer.SplashControl..ctor", trace.Substring(at));
                    Assert.Contains("Lorvitor.Dalbevik.WorkspaceWindow..ctor", trace.Substring(at));
                    Assert.Contains("MessageBoxEx:Show (string,string,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon)" +
                        "([STRING:", trace.Substring(at));
                    Assert.Contains(":ValidLicenseNotFoundLorvitor], [STRING:", trace.Substring(at));
                    Assert.DoesNotContain("Exception running application", log);
                }
            }
            finally
            {
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }
    }
}
