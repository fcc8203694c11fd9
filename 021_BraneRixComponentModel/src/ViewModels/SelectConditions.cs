/*
 * Backs a dialog for editing which conditions are active on a method. The constructor copies the
 * available templates and wraps each active condition, keeping that array as a fixed baseline
 * while a separate list is edited through Add and Remove. Ok is enabled only while the edited list
 * differs from the baseline; it raises Applied with the live list and then RequestClose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lorvitor.ParameterLibrary.Models;

namespace BraneRix.ComponentModel.ViewModels
{
	public class SelectConditions : INotifyPropertyChanged
	{
		private readonly MethodCondition[] _conditionTemplates;
		/// <summary>
		/// Snapshot of the conditions active at construction, used by IsModified as the baseline
		/// and never changed after the constructor.
		/// </summary>
		private readonly SelectCondition[] _initiallyActiveItems;
		private readonly List<SelectCondition> _activeConditions;
		private SelectCondition _active;
		private RelayCommand _okCmd;
		private RelayCommand _cancelCmd;

		public event EventHandler<EventArgs<IEnumerable<SelectCondition>>> Applied;
        public event EventHandler RequestClose;
        public event PropertyChangedEventHandler PropertyChanged;

		public SelectConditions(MethodModel method, Func<string, MethodArguments, string> presentConditionText)
		{
			Func<string, string> present = (input) => presentConditionText(input, method.Arguments);

			_conditionTemplates = method.Conditions.Available.ToArray();
			_initiallyActiveItems = method.Conditions.Active.Select(condition => new SelectCondition(condition, present, false)).ToArray();

			_activeConditions = new List<SelectCondition>(_initiallyActiveItems);
		}

        private void OnConditionChanged(object sender, PropertyChangedEventArgs e)
        {
            Ok.RaiseRequerySuggested();
        }

		#region Commads

		public RelayCommand Ok
		{
			get
			{
				// Created on first access and then reused, so the RaiseRequerySuggested calls in
				// Add and Remove reach the same command instance the view is bound to.
				return _okCmd ??
				       (_okCmd = new RelayCommand(
					       () =>
						       {
							       RaiseApplied();
							       RaiseRequestClose();
						       },
					       () => IsModified));
			}
		}

		public RelayCommand Cancel
		{
			get
			{
				return _cancelCmd ?? (_cancelCmd = new RelayCommand(RaiseRequestClose, () => true));
			}
		}

		#endregion

		#region Event callers

		private void RaiseApplied()
		{
			if (Applied != null)
			{
				Applied(this, new EventArgs<IEnumerable<SelectCondition>>(_activeConditions));
			}
		}

        private void RaiseRequestClose()
        {
            if (RequestClose != null) 
                RequestClose(this, new EventArgs());
        }

		#endregion

		private bool IsModified
		{
			get
			{
				// Three checks in order: a change in count, any added item, or any kept item whose
				// uid is not in the baseline. For example, with baseline A,B, removing B and
				// adding a template keeps the count at 2, but the new item is IsNew, so the result
				// is true.
				if (_initiallyActiveItems.Length != _activeConditions.Count) return true;
				if (_activeConditions.Any(condition => condition.IsNew)) return true;
				return _activeConditions.Any(sel => _initiallyActiveItems.All(init => init.Uid != sel.Uid));
			}
		}

		#region Property data

		private void RaisePropertyChange(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public IEnumerable<MethodCondition> ConditionTemplates
		{
			get { return _conditionTemplates; }
		}

		public IEnumerable<SelectCondition> ActiveConditions
		{
			get { return _activeConditions; }
		}
		#endregion

		public void Add(MethodCondition condition)
		{
			// Items added here are flagged new and get no text presenter, unlike the ones built in
			// the constructor.
			_activeConditions.Add(new SelectCondition(condition, null, true));
			RaisePropertyChange("AvailableAdded");
            Ok.RaiseRequerySuggested();
		}

		public void Remove(int index)
		{
			_activeConditions.RemoveAt(index);
			RaisePropertyChange("ActiveRemoved");
            Ok.RaiseRequerySuggested();
		}

		public IEnumerable<string> CreateActiveUids(Lorvitor.ApplicationModel.ViewModels.CustomParameterVm vm)
		{
			// Uids of items that already existed come first, followed by the uids returned when
			// each new item is activated on vm. AddRange enumerates the query at once, so that
			// activation happens during this call.
			var newuids = new List<string>(
				from item in ActiveConditions where !item.IsNew select item.Uid
				);
			newuids.AddRange(
				from item in ActiveConditions
				where item.IsNew
				select vm.Active.Conditions.ActivateNew(item.Uid)
				);

			return newuids;
		}
	}
}
