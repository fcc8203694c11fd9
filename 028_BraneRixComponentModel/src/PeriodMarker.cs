/*
 * Pairs a label and marker type, which go to the base class, with one point in time that only the
 * constructor sets.
 */
using System;

// General
using System.Diagnostics.CodeAnalysis;

// Xml-Serializing
using System.Xml.Serialization;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines a simple marker.
    /// </summary>
    public class PeriodMarker : PeriodMarkerInfo
    {
        private DateTime mod_marker;

        public PeriodMarker(String label, MarkerType type, DateTime time)
            : base(label, type)
        {
            this.Time = time;
        }

        public DateTime Time
        {
            get
            {
                return this.mod_marker;
            }
            // Private, so the time stays fixed once stored, and any DateTime is accepted without a
            // check.
            private set
            {
                this.mod_marker = value;
            }
        }
    }
}
