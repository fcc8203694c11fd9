using System;
using System.IO;
using BraneRix.DataEngine.CedSonFileFormat;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // CED SON recordings, read through CED's son32.dll (here the stand-in stubs/Son32, which opens no file).
    [Collection("PluginLoader")]
    public class CedSonFileFormatTests
    {
        [Fact]
        public void PluginLoader_lists_the_CED_SON_plugin()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "son-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = new Uri(typeof(SonPlugin).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));

            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.FileFormat, plugins);
            cache.SetValue(null, null);

            Assert.Equal(typeof(SonPlugin).FullName, Assert.Single(found).GetType().FullName);
        }

        [Fact]
        public void A_file_son32_does_not_open_is_refused_with_the_format_error()
        {
            var path = Path.Combine(Path.GetTempPath(), "son-" + Guid.NewGuid().ToString("N") + ".smr");
            File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4 });

            // xunit runs a shadow copy of the plugin: the stand-in goes beside it, as it lies beside the plugin in Plugins/ (where
            // the host runs the plugin itself, loaded by a window test's scan of out/Plugins, it is there)
            var plugin = typeof(SonFile).Assembly;
            var beside = Path.Combine(Path.GetDirectoryName(plugin.Location), "libson32.so");
            if (!File.Exists(beside)) File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(plugin.CodeBase).LocalPath), "libson32.so"), beside);
            Assert.Throws<FileLoadException>(() => new SonFile(path).Open());
        }
    }
}
