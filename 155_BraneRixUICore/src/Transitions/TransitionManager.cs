// The animation library's TransitionManager: written from its
// callers in the docking code: each instance drives its running transitions with a Windows Forms timer
// (ticks on the thread that made it, the UI thread); RemoveAll stops a target's animation; Dispose stops all.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Transitions
{
	public class TransitionManager : IDisposable
	{
		private const int IntervalMilliseconds = 15;
		private readonly List<Transition> _transitions = new List<Transition>();
		private Timer _timer;

		public TransitionManager()
		{
			_timer = new Timer { Interval = IntervalMilliseconds };
			_timer.Tick += OnTick;
		}

		internal void register(Transition transition)
		{
			if (_timer == null)
				throw new ObjectDisposedException(nameof(TransitionManager));
			// A property animated by the new transition is taken away from any older one, so two
			// transitions never fight over one property.
			foreach (var property in transition.Properties)
			{
				foreach (var running in _transitions.Where(t => t != transition))
					running.RemoveProperty(property.Target, property.Info.Name);
			}
			if (!_transitions.Contains(transition))
				_transitions.Add(transition);
			_timer.Start();
		}

		/// <summary>Stops the animation of target within transition; a transition left with nothing to move is dropped.</summary>
		public void RemoveAll(Transition transition, object target)
		{
			transition.RemoveTarget(target);
			if (transition.Properties.Count == 0)
				_transitions.Remove(transition);
		}

		private void OnTick(object sender, EventArgs e)
		{
			foreach (var transition in _transitions.ToArray())
			{
				if (_timer == null)
					return;
				if (transition.onTimer())
					_transitions.Remove(transition);
			}
			if (_transitions.Count == 0)
				_timer?.Stop();
		}

		public void Dispose()
		{
			if (_timer == null)
				return;
			_timer.Stop();
			_timer.Dispose();
			_timer = null;
			_transitions.Clear();
		}
	}
}
