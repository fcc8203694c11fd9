/*
 * Carries one XpneaInput to event handlers, either given directly or built from parts. The parts
 * array is wrapped without copying it.
 */
using System;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaInputEventArgs : EventArgs
    {
        XpneaInput input;

        public XpneaInputEventArgs(XpneaInput input)
        {
            Input = input;
        }

        public XpneaInputEventArgs(params Lorvitor.ComponentModel.DataIndexRange<double>[] parts)
        {
            Input = new XpneaInput(parts);
        }

        public XpneaInput Input
        {
            get { return input; }
            private set { input = value; }
        }
    }
}
