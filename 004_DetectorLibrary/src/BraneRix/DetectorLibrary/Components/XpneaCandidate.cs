/*
 * Collects a run of XpneaInput items plus the input just before them, and turns them into an
 * Apnea2 by converting index positions to times through the supplied delegate.
 */
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaCandidate
    {
        private XpneaInput _preceding;
        private List<XpneaInput> _content;

        public XpneaCandidate(XpneaInput preceding)
        {
            SetPreceding(preceding);
            SetContent(new List<XpneaInput>());
        }

        public	XpneaInput		Preceding
        {
        	get	{ return _preceding; }
        }
        
        private	void	SetPreceding( XpneaInput	value )
        {
        	_preceding = value;
        }

        /// <summary>
        /// Returns the live list, so items added through it also count in ToXpnea.
        /// </summary>
        public	List<XpneaInput>		Contents
        {
 	       	get	{ return _content; }
       }

        private	void	SetContent( List<XpneaInput>	value )
        {
       		_content = value;
       }

		public	void	AddContent( XpneaInput	input )
		{
			Contents.Add(input);
		}

		public	bool	HasContent
		{
			get { return Contents.Count > 0; }
		}

        /// <summary>
        /// Needs at least one content item, which callers can check with HasContent, or Contents[0]
        /// throws. The period runs from the first item's FirstIndex to the last item's LastIndex,
        /// and a preceding input's StartOfLastExhalationIndex becomes the display start.
        /// </summary>
        public Apnea2 ToXpnea(PositionToTimeDelegate converter)
        {
            var from = converter(Contents[0].FirstIndex);
            var to = converter(Contents[Contents.Count - 1].LastIndex);
            if (Preceding != null)
            {
                var ext = converter(Preceding.StartOfLastExhalationIndex);
                return	new Apnea2(new BraneRix.ComponentModel.Period(from, to), ext);
            }
            else
            {
                return	new Apnea2(new BraneRix.ComponentModel.Period(from, to));
            }
        }
    }
}
