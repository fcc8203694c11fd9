/*
 * An XpneaInput that also carries a ratio set at construction; when built from an existing input,
 * it shares that input's parts array.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaReferenceInput : XpneaInput
    {
        private	double _ratio;

        public XpneaReferenceInput(double ratio,  XpneaInput baseInput)
            : base(baseInput)
        {
            SetRatio( ratio);
        }

        public XpneaReferenceInput(double ratio, params DataIndexRange<double>[] parts)
            : base(parts)
        {
            SetRatio(ratio);
        }

        public	double	Ratio
        {
        	get	{ return _ratio; }
        }
        
        private	void	SetRatio( double	value )
        {
        	_ratio = value;
        }
    }
}
