/*
 * Groups a preceding input with the inputs that follow it and turns them into an Apnea2 whose
 * period spans the first to the last content index. When a preceding input exists, its last
 * exhalation start gives the extended start.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaCandidate
    {
        XpneaInput preceding;
        List<XpneaInput> contents;

        public XpneaCandidate(XpneaInput preceding)
        {
            this.Preceding = preceding;
            this.Contents = new List<XpneaInput>();
        }

        public XpneaInput Preceding
        {
            get { return preceding; }
            private set { preceding = value; }
        }

        public List<XpneaInput> Contents
        {
            get { return contents; }
            private set { contents = value; }
        }
        public void AddContent(XpneaInput input)
        {
            Contents.Add(input);
        }

        public bool HasContent
        {
            get { return Contents.Count > 0; }
        }

        /// <summary>
        /// HasContent must be true; with no contents, Contents[0] throws. Both indices are
        /// converted to times through the supplied delegate.
        /// </summary>
        public Apnea2 ToXpnea(PositionToTimeDelegate converter)
        {
            DateTime fromTime = converter(Contents[0].FirstIndex);
            DateTime toTime = converter(Contents[Contents.Count - 1].LastIndex);
            if (Preceding != null)
            {
                DateTime extendedFrom = converter(Preceding.StartOfLastExhalationIndex);
                return new Apnea2(new Period(fromTime, toTime), extendedFrom);
            }
            return new Apnea2(new Period(fromTime, toTime));
        }
    }
}
