/*
 * Pairs one sleep stage's display label with its percentage and color.
 */
using System;
using System.Drawing;

namespace Lorvitor.ApplicationModel
{
    public class SleepStageColorPercentage
    {
        public string Label { get; set; }
        public Double Percentage { get; set; }
        public Color Color { get; set; }
    }
}
