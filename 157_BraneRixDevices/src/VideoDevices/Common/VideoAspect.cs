/*
 * Aspect values are powers of two so [Flags] lets them combine, e.g. Aspect_4_3 | Aspect_16_9 is
 * 3; camera sources are plain distinct values.
 */
using System;

namespace BraneRix.Devices.VideoDevices.Common
{
    [Flags]
    internal enum VideoAspect
    {        
        Aspect_4_3 = 1,
        Aspect_16_9 = 2,
        Aspect_16_10 = 4
    }

    internal enum VideoCameraSource
    {
        IPCamera = 0,
        CaptureDevice = 1,
        ScreenRecording = 2,
        VideoFileOrUrl = 3
    }
}
