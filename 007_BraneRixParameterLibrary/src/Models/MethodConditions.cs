using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.ParameterLibrary.Models.Conditions;

namespace BraneRix.ParameterLibrary.Models
{
	public class MethodConditions
	{
		private MethodArguments _arguments;
		private readonly MethodCondition[] _available;

		public MethodConditions(MethodModelType modelType, MethodArguments arguments)
		{
			// Bit-flag match: a condition is offered only when its AppliesTo includes every flag
			// set in modelType, so a type with several flags gets only conditions covering all of
			// them.
			_available = All().Where(c => (c.AppliesTo & modelType) == modelType).ToArray();
			SetArguments(arguments);
		}

		/// <summary>
		/// Detaches the handler from the previous arguments before attaching to the new ones, so a
		/// replaced MethodArguments does not keep raising events into this instance.
		/// </summary>
		public void SetArguments(MethodArguments arguments)
		{
			if (_arguments != null)
				_arguments.Modified -= OnArgumentsModified;

			_arguments = arguments;

			arguments.Modified += OnArgumentsModified;
		}

		private void OnArgumentsModified(object sender, EventArgs e)
		{
		}

		/// <summary>Cria uma nova instância de uma condição a partir da lista de condições disponíveis e a ativa</summary>
		/// <typeparam name="T">Tipo da instância criada</typeparam>
		/// <returns>O Uid da instância criada</returns>
		public string ActivateNew<T>() where T : MethodCondition, new()
		{
			// Finds the template among the conditions available to this method type; a condition
			// type not applicable to it throws rather than activating.
			var existingInstance = _available.FirstOrDefault(condition => condition is T);
			if (existingInstance == null)
				throw new ArgumentException("Condition not found");

			return ActivateNew(existingInstance.Uid);
		}

		/// <summary>
		/// Cria uma nova instância de uma condição a partir de seu Uid e a ativa
		/// </summary>
		/// <param name="uid">Uid da condição</param>
		/// <returns>O Uid da instância criada</returns>
		public string ActivateNew(string uid)
		{
			// The first instance keeps the bare uid; later ones get a counter starting at 2, so
			// activating the same condition three times yields uid, JoinUid(uid, 2), JoinUid(uid,
			// 3).
			int counter = 1;
			string itemUid = uid;

			// Probes counters upward until an unused uid is found, so a gap left by a removed
			// instance is reused.
			while (_arguments.HasCondition(itemUid))
			{
				counter++;
				itemUid = MethodCondition.JoinUid(uid, counter);
			}

			_arguments.ActivateCondition(itemUid);

			return itemUid;
		}

		/// <summary>
		/// Retorna as condições disponíveis de acordo com o tipo deste método.
		/// </summary>
		public IEnumerable<MethodCondition> Available { get { return _available; } }
		/// <summary>
		/// Retorna as condições de filtragem atualmente ativas e suas configurações.
		/// </summary>
		public IEnumerable<MethodCondition> Active
		{
			get
			{
				// Rebuilt on every read from the argument uids, so each call returns fresh clones
				// and edits to them do not touch the available templates.
				var items = new List<MethodCondition>();

				foreach (var itemUid in _arguments.ConditionUids)
				{
					var parts = MethodCondition.SplitUid(itemUid);
					// Uids whose base part matches no available condition are skipped silently, so
					// stored conditions not valid for this method type drop out.
					var existingItem = _available.FirstOrDefault(condition => condition.Uid.CompareTo(parts.First) == 0);

					if (existingItem != null)
					{
						var item = existingItem.Clone();

						// Only suffixed uids carry a counter; the first instance keeps the
						// template's default.
						if (parts.Second.HasValue)
							item.SetCounter(parts.Second.Value);

						items.Add(item);
					}
				}

				return items;
			}
		}

		private static IEnumerable<MethodCondition> All()
		{
			return new MethodCondition[]
			       {
				       new PeriodInNamed(),
				       new PeriodInEvents(),
				       new PeriodOverlaps(),
				       new PeriodDoesNotOverlap(),

				       new MarkerStartsIn(),
				       new MarkerEndsIn(),
				       new MarkerOverlaps(),
				       new MarkerDoesNotOverlap(),

				       new MarkerIsFollowedBy(),
				       new MarkerIsPrecededBy(),
				       new MarkerIsNotFollowedBy(),
				       new MarkerIsNotPrecededBy(),

				       new MarkerIsNear(),
				       new MarkerIsNotNear(),
				       new MarkerScoredOnSignal(),

				       new MarkerDropAtLeast(),
				       new MarkerDropGreaterThan(),
				       new MarkerDropUpTo(),
				       new MarkerDropLessThan(),

				       new MarkerMinValueLessThan(),
				       new MarkerMinValueAtLeast(),
				       new MarkerMinValueGreaterThan(),
				       new MarkerMinValueUpTo(),
				       
				       new MarkerMaxValueLessThan(),
				       new MarkerMaxValueAtLeast(),
				       new MarkerMaxValueGreaterThan(),
				       new MarkerMaxValueUpTo(),

				       new MarkerSignalValuesLessThan(),
				       new MarkerSignalValuesLessOrEqual(),
				       new MarkerSignalValuesGreaterThan(),
				       new MarkerSignalValuesGreaterOrEqual(),

				       new SignalWithinEvents(),
				       new SignalOutsideOfEvents(),

				       new SignalValuesLessThan(),
				       new SignalValuesLessOrEqual(),
				       new SignalValuesGreaterThan(),
				       new SignalValuesGreaterOrEqual()
			       };
		}
	}
}
