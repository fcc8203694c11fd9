// The animation library's Transition:
// written from its callers: properties of
// objects are moved from their current values to destination values over time, as the transition type
// gives the percentage; a TransitionManager's timer drives it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace Transitions
{
	public class Transition
	{
		/// <summary>Arguments of TransitionCompletedEvent.</summary>
		public class Args : EventArgs
		{
		}

		internal class Property
		{
			public object Target;
			public PropertyInfo Info;
			public IManagedType ManagedType;
			public object Start;
			public object End;
		}

		private readonly ITransitionType _type;
		private readonly List<Property> _properties = new List<Property>();
		private readonly Stopwatch _stopwatch = new Stopwatch();

		/// <summary>Raised once, on the manager's timer, when the transition type reports completion.</summary>
		public event EventHandler<Args> TransitionCompletedEvent;

		public object Tag { get; set; }

		public Transition(ITransitionType transitionType)
		{
			_type = transitionType ?? throw new ArgumentNullException(nameof(transitionType));
		}

		/// <summary>Adds a property of target to animate to destinationValue (int, float or double properties).</summary>
		public void add(object target, string propertyName, object destinationValue)
		{
			var info = target.GetType().GetProperty(propertyName);
			if (info == null || !info.CanRead || !info.CanWrite)
				throw new ArgumentException("No readable and writable property '" + propertyName + "' on " + target.GetType().Name);
			var managedType = ManagedTypes.For(info.PropertyType);
			if (managedType == null)
				throw new NotSupportedException("Properties of type " + info.PropertyType.Name + " can't be animated");
			_properties.Add(new Property
			{
				Target = target,
				Info = info,
				ManagedType = managedType,
				End = Convert.ChangeType(destinationValue, info.PropertyType)
			});
		}

		/// <summary>Takes the properties' current values as start values and hands the transition to manager.</summary>
		public void run(TransitionManager manager)
		{
			foreach (var property in _properties)
				property.Start = property.ManagedType.copy(property.Info.GetValue(property.Target, null));
			_stopwatch.Restart();
			manager.register(this);
		}

		/// <summary>
		/// Runs the transitions one after another: each starts (taking its start values then) when the one before
		/// it completes.
		/// </summary>
		public static void runChain(TransitionManager manager, Transition[] transitions)
		{
			for (int i = 0; i < transitions.Length - 1; i++)
			{
				var next = transitions[i + 1];
				transitions[i].TransitionCompletedEvent += (sender, e) => next.run(manager);
			}
			transitions[0].run(manager);
		}

		internal IList<Property> Properties => _properties;

		internal void RemoveTarget(object target) => _properties.RemoveAll(p => ReferenceEquals(p.Target, target));

		internal void RemoveProperty(object target, string propertyName) =>
			_properties.RemoveAll(p => ReferenceEquals(p.Target, target) && p.Info.Name == propertyName);

		/// <summary>One step: sets every property to its value at the elapsed time; true when completed.</summary>
		internal bool onTimer()
		{
			_type.onTimer((int)_stopwatch.ElapsedMilliseconds, out double percentage, out bool completed);
			foreach (var property in _properties.ToArray())
			{
				if (property.Target is Control control && control.IsDisposed)
					continue;
				var value = property.ManagedType.getIntermediateValue(property.Start, property.End, percentage);
				property.Info.SetValue(property.Target, value, null);
			}
			if (completed)
			{
				_stopwatch.Stop();
				TransitionCompletedEvent?.Invoke(this, new Args());
			}
			return completed;
		}
	}
}
