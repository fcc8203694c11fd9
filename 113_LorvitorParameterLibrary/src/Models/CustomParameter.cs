/*
 * Holds a user-defined parameter: a name and category wrapped in ValueHolder, a free-text alias
 * and description, a numeric Id and the active MethodModel. It converts that data to and from JSON
 * and to and from the ParameterDescription DTO. Every constructor ends in the private six-argument
 * one, so Active is always built there. Instances sort by name, category, alias and then method.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.ComponentModel;
using Lorvitor.ParameterLibrary.Properties;
using log4net.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lorvitor.ParameterLibrary.Models
{
	public class CustomParameter : IComparable<CustomParameter>
	{
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(CustomParameter));

		public ValueHolder<string> Name { get; private set; }

		public ValueHolder<string> Category { get; private set; }

		public string Alias { get; set; }

		public string Description { get; set; }

		public ValueHolder<MethodModel> Active { get; private set; }

		/// <summary>
		/// Stays 0 unless it comes from a ParameterDescription or is kept by Clone(false).
		/// </summary>
		public int Id { get; private set; }

		public CustomParameter()
			: this((MethodModel) null, string.Empty, string.Empty, string.Empty, string.Empty)
		{
		}

		public CustomParameter(ParameterDescription parameterDescription)
			: this(parameterDescription.Id, MethodModel.FromJson(parameterDescription.MethodId.ToString(), parameterDescription.Arguments),
				parameterDescription.Name, parameterDescription.Category, parameterDescription.Description, parameterDescription.Alias)
		{
		}

		public CustomParameter(MethodModel active)
			: this(active, string.Empty, string.Empty, string.Empty, string.Empty)
		{
		}

		private CustomParameter(MethodModel active, string name, string category, string id, string description)
			: this(0, active, name, category, description, id)
		{
		}

		/// <summary>
		/// A non-null method is stored together with its own Clone(); a null method gives a holder
		/// of null.
		/// </summary>
		private CustomParameter(int id, MethodModel active, string name, string category, string description, string alias)
		{
			Active = active != null ? new ValueHolder<MethodModel>(active, (MethodModel) active.Clone()) : new ValueHolder<MethodModel>(null);
			Name = new ValueHolder<string>(name);
			Category = new ValueHolder<string>(category);
			Description = description;
			Alias = alias;
			Id = id;
		}
		/// <summary>
		/// Only name, category, alias and the method's own JSON are written, without Description or
		/// Id; any exception here is logged and gives an empty string.
		/// </summary>
		public string ToJson()
		{
			try
			{
				var obj = new
				{
					Name = Name.Value,
					Category = Category.Value,
					Alias,
					Active = Active.Value.ToJson()
				};
				return JsonConvert.SerializeObject(obj);
			}
			catch (Exception e)
			{
				Log.Error( "Json serialization failed", e);
				return string.Empty;
			}
		}

		/// <summary>
		/// Input that is null, does not start with '{' or fails to parse gives null; the result has
		/// an empty alias and Id 0.
		/// </summary>
		public static CustomParameter FromJson(string json)
		{
			try
			{
				if (json.StartsWith(@"{"))
				{
					var obj = JObject.Parse(json);
					var name = (string)obj[@"name"];
					var category = (string)obj[@"category"];
					var description = (string)obj[@"description"];

					return new CustomParameter(MethodModel.FromJson((string)obj[@"active"]), name, category, string.Empty, description);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// A null DTO and a failed construction, for example inside MethodModel.FromJson, both
		/// return null, but only the failure is logged.
		/// </summary>
		public static CustomParameter FromDto(ParameterDescription parameterDescription)
		{
			try
			{
				if (parameterDescription != null)
				{
					return new CustomParameter(parameterDescription);
				}	
			}
			catch (Exception e)
			{
				Log.Error("Failed to create custom parameter from DTO", e);
			}
			
			return null;
		}

		/// <summary>
		/// Passing true gives the copy Id 0; the method model is cloned only when one is present.
		/// </summary>
		public CustomParameter Clone(bool resetId)
		{
			return new CustomParameter(resetId ? 0 : Id, Active == null || Active.Value == null ? null : Active.Value.Clone(), Name.Value,
				Category.Value,
				Description, Alias);
		}

		/// <summary>
		/// The comparison is ordinal, so "Beta" sorts before "alpha" because 'B' (66) is below 'a'
		/// (97); ties fall through to category, then alias, then the method's own CompareTo.
		/// </summary>
		public int CompareTo(CustomParameter other)
		{
			var result = string.Compare(Name.Value, other.Name.Value, StringComparison.Ordinal);
			if (result != 0) { return result; }
			result = string.Compare(Category.Value, other.Category.Value, StringComparison.Ordinal);
			if (result != 0) { return result; }
			result = string.Compare(Alias, other.Alias, StringComparison.Ordinal);
			return result != 0
				? result
				: Active.Value.CompareTo(other.Active.Value);
		}

		/// <summary>
		/// Guid.Parse throws if the method's Uid is not GUID text; the arguments are passed on in
		/// their JSON form.
		/// </summary>
		public ParameterDescription ToDto()
		{
			return new ParameterDescription(Id, Guid.Parse(Active.Value.Uid), Name.Value, Category.Value, Description, Alias, Active.Value.Arguments.ToJson(), false);
		}
	}
}
