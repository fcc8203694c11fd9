using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Describes a collection of schedule templates. 
	/// </summary>
	/// <remarks>
	/// The collection takes no responsibility to save
	/// changes made to the templates.
	/// </remarks>
	public class ScheduleTemplates : IEnumerable<ScheduleTemplate>
	{
		#region Private Members

		private List<ScheduleTemplate> _shceduleTemplates = new List<ScheduleTemplate>();

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the number of available schedule templates.
		/// </summary>
		/// <value>The count.</value>
		public int Count => _shceduleTemplates.Count;
	    #endregion

		/// <summary>
		/// Adds the specified date and duration to the collection. 
		/// Do nothing if the specified schedule conflicts with existing.
		/// </summary>
		/// <param name="start">The start date.</param>
		/// <param name="duration">The duration.</param>
		public void Add(DateTime start, TimeSpan duration)
		{
			ScheduleTemplate template = new ScheduleTemplate(start, duration);
			Add(template);
		}

		/// <summary>
		/// Adds the specified schedule template to the collection.
		/// Do nothing if the specified schedule conflicts with existing.
		/// </summary>
		/// <param name="template">The template.</param>
		public void Add(ScheduleTemplate template)
		{
			// A template whose period is already present is dropped without any error.
			if (IsValid(template) == false)
				return;

			_shceduleTemplates.Add(template);
		}

		/// <summary>
		/// Shifts this instance by the specified amount of time. The amount of time
		/// shifted either forwards or backwards depening on the sign of the
		/// specified span! This method may be used to set a new date for the templates.
		/// </summary>
		/// <param name="span">The span.</param>
		public void Shift(TimeSpan span)
		{
			foreach (ScheduleTemplate schedule in _shceduleTemplates)
				schedule.Shift(span);
		}

		/// <summary>
		/// Sets the date to the specified value. This effectively means that 
		/// the days of the start time values are all move to the new date,
		/// but the time remains. Note durations are unaffected.
		/// </summary>
		/// <param name="date">The date.</param>
		public void SetDate(System.DateTime date)
		{
			Periods temp = ToPeriods();
			if (temp.IsEmpty == false)
			{
				// Moves every template by the day offset of the earliest start, keeping times of
				// day; for example, starts on the 3rd and 4th moved to the 10th become the 10th
				// and 11th.
				TimeSpan shift = (date.Date - temp.Enclosing.From.Date);
				Shift(shift);
			}
		}

		/// <summary>
		/// Converts this instance into Periods.
		/// </summary>
		/// <returns></returns>
		public Periods ToPeriods()
		{
			Periods periods = new Periods();
			foreach (ScheduleTemplate schedule in _shceduleTemplates)
				periods.Add(schedule.ToPeriod());
			return periods;
		}

		/// <summary>
		/// Determines whether the specified template is valid, that is it
		/// does not conflict with existing templates.
		/// </summary>
		/// <param name="template">The template.</param>
		/// <returns>
		/// 	<c>true</c> if the specified template is valid; otherwise, <c>false</c>.
		/// </returns>
		public bool IsValid(ScheduleTemplate template)
		{
			// The meaning of "conflict" depends on Periods.Contains; the whole period list is
			// rebuilt on every call.
			return ToPeriods().Contains(template.ToPeriod()) == false;
		}

		#region IEnumerable<ScheduleTemplate> Members

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<ScheduleTemplate> GetEnumerator()
		{ return _shceduleTemplates.GetEnumerator(); }

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
		/// </returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{ return _shceduleTemplates.GetEnumerator(); }

		#endregion

		/// <summary>
		/// Clears all schedule templates from the collection.
		/// </summary>
		public void Clear()
		{		
			_shceduleTemplates.Clear();
		}
	}
}
