using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    // ElriLin (a net10.0 program, run with dotnet) takes a dalbevik: link and starts, from the folder above its own,
    // Dalbevik.exe with /<action> before the link (online, recording, settings) or a mini program with the link as it
    // is (configure, upload); an invalid link starts nothing. The programs it starts are scripts here that note their
    // arguments.
    public class LauncherTests
    {
        static string Launch(string root, string link)
        {
            var dll = Path.Combine(root, "ElriLin", "ElriLin.dll");
            var psi = new ProcessStartInfo("dotnet", $"\"{dll}\" \"{link}\"") { UseShellExecute = false, WorkingDirectory = root };
            psi.EnvironmentVariables["HOME"] = root;
            using (var p = Process.Start(psi)) Assert.True(p.WaitForExit(60000));
            var noted = Path.Combine(root, "started.txt");
            for (int i = 0; i < 50 && !File.Exists(noted); i++) System.Threading.Thread.Sleep(100);
            if (!File.Exists(noted)) return null;
            System.Threading.Thread.Sleep(200);
            var text = File.ReadAllText(noted).Trim();
            File.Delete(noted);
            return text;
        }

        static void Script(string path, string root)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, $"#!/bin/sh\necho \"$0 $@\" >> '{root}/started.txt'\n");
            Process.Start("chmod", $"+x \"{path}\"").WaitForExit();
        }

        [Fact]
        public void Each_action_of_a_link_starts_its_program_with_the_right_arguments()
        {
            var root = Path.Combine(Path.GetTempPath(), "elrilin-" + Guid.NewGuid().ToString("N"));
            // out/ElriLin (xunit runs a shadow copy)
            var built = Path.Combine(Path.GetDirectoryName(new Uri(typeof(LauncherTests).Assembly.CodeBase).LocalPath), "..", "ElriLin");
            Directory.CreateDirectory(Path.Combine(root, "ElriLin"));
            foreach (var f in Directory.GetFiles(built)) File.Copy(f, Path.Combine(root, "ElriLin", Path.GetFileName(f)));
            var dalbevik = Path.Combine(root, "Dalbevik.exe");
            var config = Path.Combine(root, "MiniUis", "Config", "ConfigMiniUi.exe");
            var upload = Path.Combine(root, "MiniUis", "Upload", "UploadMiniUi.exe");
            Script(dalbevik, root); Script(config, root); Script(upload, root);

            var online = "dalbevik://cloud.example.test/online?recordingid=R1&tenantId=T1";
            Assert.Equal($"{dalbevik} /online {online}", Launch(root, online));
            var recording = "dalbevik://localhost:5001/recording?recordingid=R2&scoringid=S2&tenantId=T1";
            Assert.Equal($"{dalbevik} /recording {recording}", Launch(root, recording));
            var settings = "dalbevik://cloud.example.test/settings?organizationid=O1&tenantId=T1";
            Assert.Equal($"{dalbevik} /settings {settings}", Launch(root, settings));
            var configure = "dalbevik://cloud.example.test/configure?recordingid=R3&tenantId=T1";
            Assert.Equal($"{config} {configure}", Launch(root, configure));
            var up = "dalbevik://cloud.example.test/upload?tenantId=T1";
            Assert.Equal($"{upload} {up}", Launch(root, up));

            // no scoring id
            Assert.Null(Launch(root, "dalbevik://cloud.example.test/recording?recordingid=R2&tenantId=T1"));
            // no tenant
            Assert.Null(Launch(root, "dalbevik://cloud.example.test/online?recordingid=R1"));
        }
    }
}
