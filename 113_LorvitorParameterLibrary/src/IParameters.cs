using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Models;

namespace Lorvitor.ParameterLibrary
{
	/// <summary>
	/// Selects how StatsInPeriodRecordingPeriodsParameter turns its value into text.
	/// </summary>
	public enum DynamicParameterFormat
	{
		/// <summary>
		/// Format as per origin parameter.
		/// </summary>
		Default = 0,
		/// <summary>
		/// hours and minutes format.
		/// </summary>
		HoursAndMinutes = 1		
	}

	public interface IParameters:IEnumerable<IParameter>
	{
		/// <summary>
		/// RaiseModifiedChanged is exposed so that callers can fire this event.
		/// </summary>
		event EventHandler Modified;
		
		//	properties
		int Count { get; }
		//	methods
		void Add(IParameter parameter);
		void Remove(IParameter parameter);
		IParameter GetByName(string name);
		/// <summary>
		/// Looks up by definition text, apart from GetByName, which uses the name.
		/// </summary>
		IParameter Get(string definition);
		/// <summary>
		/// Gets all unique category names used by the parameters.
		/// </summary>
		/// <value>
		/// A values containing all category names.
		/// </value>
		IEnumerable<string> Categories { get; }
		
		/// <summary>
		/// Turns parameter code text into a parameter.
		/// </summary>
		IParameter Parse(string code);
		
		void Initialize();
		void RaiseModifiedChanged();
		void SaveParameter(CustomParameter parameter, CustomParameter inputParameter);
		IList<CustomParameter> GetExportableItems();
	}
}
