/*
 * Camera pan, tilt and zoom control.
 */
using System;

namespace BraneRix.ComponentModel
{
   
    /// <summary>
    /// Each direction is its own bit, so directions can be combined: Up | Right is 9.
    /// </summary>
    [Flags]
    public enum PanTiltOptions 
    {
        Up=1,
        Down=2,
        Left=4,
        Right=8
    }

    public interface IVideoPTZControl
    {
        bool SupportsPTZ { get; }
        void StartPanTilt(PanTiltOptions options);
        void StopPanTilt(PanTiltOptions options);
        void Zoom(Double zoomFactor);
    }

}
