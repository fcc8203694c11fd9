/*
 * Searches a list of Apnea2 items, expected in order of display time, with a cursor that only
 * moves forward. AdvanceTo skips items whose display ends before a given time, and FindIn scans
 * from the cursor and returns the items whose display overlaps a period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaListForwardSearch<T> where T : Apnea2
    {
        private List<T>	_content;
        private int		_position;
        
        public	XpneaListForwardSearch( List<T>	content )
        {
        	_position	=	0;
        	_content 	=	content;
        }

        public List<T> FindIn(Period period)
        {
            var found = new List<T>();
            if (_position < _content.Count)
            {
                for (int pos = _position; pos < _content.Count; pos++)
                {
                    T item = _content[pos];
                    if (item.Display.Overlaps(period))
                    {
                        found.Add(item);
                    }
                    else if (item.Display.From > period.To)
                    {
                        // The scan stops at the first item that starts after the period ends;
                        // items that end before the period but were not yet skipped by AdvanceTo
                        // are passed over.
                        break;
                    }
                }
            }
            return found;
        }

        public void AdvanceTo(DateTime time)
        {
            while (_position < _content.Count)
            {
                var item = _content[_position];
                // Items that end exactly at time are kept. The cursor never moves back, so calls
                // should use times that do not decrease.
                if (item.Display.To >= time)
                {
                    break;
                }
                ++_position;
            }
        }
    }
}
