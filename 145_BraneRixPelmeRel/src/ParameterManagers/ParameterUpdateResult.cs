/*
 * Describes the outcome of one parameter calculation as an update type plus, depending on the
 * case, one payload. That payload is a view model to add or update, an id to remove, or a caught
 * exception with the failing parameter's id. The constructors are private, so every instance comes
 * from a static factory that sets a consistent combination of fields.
 */
using System;

namespace BraneRix.PelmeRel.ParameterManagers
{
    public class ParameterUpdateResult
    {
        public ParameterViewModel Result { get; }
        public string IdToRemove { get; }
        public ParameterUpdateType UpdateType { get; }
        public Exception CaughtException { get; }

        /// <summary>
        /// Result and IdToRemove are optional here, so one constructor serves the add, remove and
        /// no-update cases. CaughtException stays null.
        /// </summary>
        private ParameterUpdateResult(ParameterUpdateType updateType, 
            string idToRemove = null, ParameterViewModel updated = null)
        {
            UpdateType = updateType;
            IdToRemove = idToRemove;
            Result = updated;
        }

        /// <summary>
        /// Used only for failures. Result stays null, and IdToRemove carries the id of the
        /// parameter that threw.
        /// </summary>
        private ParameterUpdateResult(ParameterUpdateType updateType, string idToRemove, Exception ex)
        {
            UpdateType = updateType;
            IdToRemove = idToRemove;
            CaughtException = ex;
        }

        public static ParameterUpdateResult New(ParameterViewModel vm)
            => new ParameterUpdateResult(ParameterUpdateType.AddOrUpdate, null, vm);

        /// <summary>
        /// Each access builds a new instance, so two reads are never reference-equal.
        /// </summary>
        public static ParameterUpdateResult NoUpdateRequired
            => new ParameterUpdateResult(ParameterUpdateType.NoUpdateRequired);
        
        public static ParameterUpdateResult RemoveRequired(string idToRemove)
            => new ParameterUpdateResult(ParameterUpdateType.Remove, idToRemove);

        /// <summary>
        /// Creates the same UpdateType as NoUpdateRequired, so results from these two properties
        /// cannot be told apart by their fields.
        /// </summary>
        public static ParameterUpdateResult NoValueGenerated
            => new ParameterUpdateResult(ParameterUpdateType.NoUpdateRequired);

        public static ParameterUpdateResult Exception(string faultyParameterId, Exception ex)
            => new ParameterUpdateResult(ParameterUpdateType.ExceptionWhileCalculating, faultyParameterId, ex);
    }
}
