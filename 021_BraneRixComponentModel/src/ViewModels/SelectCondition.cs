/*
 * Wraps a method condition for display in a selection list, keeping its Uid, a display text and
 * whether it is new.
 */
using System;
using Lorvitor.ParameterLibrary.Models;

namespace BraneRix.ComponentModel.ViewModels {
	public class SelectCondition {
		public SelectCondition(MethodCondition condition, Func<string, string> presentConditionText, bool isNew) {
			Uid = condition.Uid;
			// Without a presenter, the condition's own ToString is used. Otherwise, only its
			// Description is passed to the presenter.
			Description = presentConditionText == null ? condition.ToString() : presentConditionText(condition.Description);
			IsNew = isNew;
		}

		public string Uid { get; private set; }

		public string Description { get; private set; }

		public bool IsNew { get; private set; }

		public override string ToString() {
			return Description;
		}
	}
}
