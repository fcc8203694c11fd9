/*
 * Paints artifact periods over a background band that spans the whole view width. DrawPeriods
 * fills the band first, in a color chosen by print or screen mode, and then calls the base class,
 * which draws the periods on top. The constructor gives the base class red and the artifact signal
 * type.
 */
using System;
using System.Drawing;
using BraneRix.ComponentModel;

namespace BraneRix.PelmeRel
{
    internal class ArtifactsPeriodView : PeriodView
    {
        public ArtifactsPeriodView(SleepPlotInfo info, int height) :
            base(info, height, Color.Red, FullTypes.Signal.Artifact, false)
        {
        }

        protected override void DrawPeriods(Graphics graphics, int yLocation, int height, bool isPrinting)
        {           
            Rectangle destinationRectangle;
            // The band covers the full width of the view and is one pixel taller than the given
            // height.
            destinationRectangle = new Rectangle(Bounds.Left, yLocation, Bounds.Width, height + 1);
            // Print output gets an opaque pale green. On screen the band is LightGreen at alpha
            // 50, so whatever is already drawn stays visible through it.
            if (isPrinting)
            {
                Brush printColorBrush = new SolidBrush(Color.FromArgb(222, 243, 231));
                try
                {
                    graphics.FillRectangle(printColorBrush, destinationRectangle);
                }
                finally
                {
                    if (printColorBrush != null)
                    {
                        ((IDisposable)printColorBrush).Dispose();
                    }
                }
            }
            else
            {
                Brush screenColorBrush = new SolidBrush(Color.FromArgb(50, Color.LightGreen));
                try
                {
                    graphics.FillRectangle(screenColorBrush, destinationRectangle);
                }
                finally
                {
                    if (screenColorBrush != null)
                    {
                        ((IDisposable)screenColorBrush).Dispose();
                    }
                }
            }
            // This call comes last so that the base class's period drawing lands on top of the
            // band instead of under it.
            base.DrawPeriods(graphics, yLocation, height, isPrinting);
        }
    }
}
