using System;
using System.IO;
using BraneRix.Devices.MiddleWareInterface;
using Xunit;

namespace Tests
{
    // The amplifiers' middleware through its native library (here the stand-in stubs/MiddlewareWrapper: no amplifier).
    public class MiddleWareInterfaceTests
    {
        [Fact]
        public void A_scan_without_amplifiers_finds_none_and_selects_none()
        {
            // xunit runs a shadow copy of the library: the stand-in goes beside it, as it lies beside the library in out/
            var library = typeof(MiddleWare).Assembly;
            File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(library.CodeBase).LocalPath), "libMiddlewareWrapper.so"), Path.Combine(Path.GetDirectoryName(library.Location), "libMiddlewareWrapper.so"), true);
            MiddleWare.InitializeMiddleWare();
            try
            {
                Assert.Equal(0, MiddleWare.Instance.NumberOfDevices);
                Assert.Empty(MiddleWare.Instance.DeviceInfos);
                Assert.Null(MiddleWare.Instance.SelectAmplifier("TN-0001"));
            }
            finally { MiddleWare.DestroyMiddleWare(); }
        }
    }
}
