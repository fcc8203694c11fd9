/*
 * Collection of schedule slots that rejects a slot whose period equals one already held. It can
 * shift every slot by the same span, and it can move the whole set to another day while keeping
 * the times of day and the spacing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
	public class ScheduleTemplates : IEnumerable, IEnumerable<ScheduleTemplate>
	{
		private List<ScheduleTemplate> _templates = new List<ScheduleTemplate>();

		public int Count
		{
			get
			{
				return this._templates.Count;
			}
		}

		public void Add(DateTime start, TimeSpan duration)
		{
			ScheduleTemplate template = new ScheduleTemplate(start, duration);
			this.Add(template);
		}

		public void Add(ScheduleTemplate template)
		{
			if (this.IsValid(template))
			{
				this._templates.Add(template);
			}
		}

		public void Shift(TimeSpan span)
		{
			foreach (ScheduleTemplate current in this._templates)
			{
				current.Shift(span);
			}
		}

		public void SetDate(DateTime date)
		{
			Periods periods = this.ToPeriods();
			if (!periods.IsEmpty)
			{
				// Every template is moved in place by the whole-day gap between date and the day
				// the enclosing period starts. For example, if the earliest slot starts at 22:00
				// and date is three days later, each slot moves by exactly three days.
				TimeSpan span = date.Date - periods.Enclosing.From.Date;
				this.Shift(span);
			}
		}

		public Periods ToPeriods()
		{
			Periods periods = new Periods();
			foreach (ScheduleTemplate current in this._templates)
			{
				periods.Add(current.ToPeriod());
			}
			return periods;
		}

		public bool IsValid(ScheduleTemplate template)
		{
			Periods periods = this.ToPeriods();
			return !Enumerable.Contains<Period>(periods, template.ToPeriod());
		}

		public IEnumerator<ScheduleTemplate> GetEnumerator()
		{
			return (IEnumerator<ScheduleTemplate>)((IEnumerable<ScheduleTemplate>)this._templates).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<ScheduleTemplate>)this._templates).GetEnumerator();
		}

		public void Clear()
		{
			this._templates.Clear();
		}
	}
}
