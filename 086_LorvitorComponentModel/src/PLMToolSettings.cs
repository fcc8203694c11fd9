namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents PLM tool settings
    /// </summary>
    public class PLMToolSettings
    {
        /// <summary>
        /// Gets/sets minimum number of LMs.
        /// </summary>
        public int MinimumNumberOfLMs { get; set; }

        /// <summary>
        /// Gets/sets minimum interval between two consecutive LMs.
        /// </summary>
        public double MinimumLMInterval { get; set;}

        /// <summary>
        /// Gets/sets maximum interval between two consecutive LMs.
        /// </summary>
        public double MaximumLMInterval { get; set; }

        /// <summary>
        /// Gets/sets flag whether to join overlapping PLMs.
        /// </summary>
        public bool JoinIntoOnePLM { get; set; }

        /// <summary>
        /// Gets/sets flag whether to excluding wake periods from found potential PLMs.
        /// </summary>
        public bool ExcludeWake { get; set; }

        /// <summary>
        /// Gets/sets flag whether to excluding movement periods from found potential PLMs.
        /// </summary>
        public bool ExcludeMovement { get; set; }

        /// <summary>
        /// Gets/sets flag whether to excluding periods with LMs along with respiratory events (apnoea or hypopnoea) from found potential PLMs.
        /// </summary>
        public bool ExcludeLMsCloseToRespEvents { get; set; }

        /// <summary>
        /// Gets/sets value of minimum movement interval when checking whether LM is close to movement.
        /// </summary>
        public double MinimumInterMovementInterval {get;set;}

        /// <summary>
        /// Gets/sets whether this is an automatic run or performed from UI dialog.
        /// </summary>
        public bool IsAutomatic { get; set; }

        /// <summary>
        /// The private constructor forces callers to begin from Default or DefaultAutomatic.
        /// </summary>
        private PLMToolSettings() { }

        /// <summary>
        /// Gets default settings.
        /// </summary>
        public static PLMToolSettings Default
        {
            get
            {
                // Each call builds a new instance, so changing a returned object never changes
                // later defaults.
                return new PLMToolSettings 
                {
                    MinimumNumberOfLMs=4,
                    MinimumLMInterval = 5,
                    MaximumLMInterval = 90,
                    JoinIntoOnePLM = true,
                    ExcludeWake = true,
                    ExcludeMovement=true,
                    ExcludeLMsCloseToRespEvents = true,
                    MinimumInterMovementInterval =0.5,
                    IsAutomatic = false
                };
            }
        }

        /// <summary>
        /// Gets default settings for automatic run.
        /// </summary>
        public static PLMToolSettings DefaultAutomatic
        {
            get
            {
                // Safe to change because Default returns a fresh instance.
                PLMToolSettings res = Default;
                res.IsAutomatic = true;
                return res;
            }
        }

        /// <summary>
        /// Copies settings
        /// </summary>
        /// <returns>copy of settings.</returns>
        public PLMToolSettings Copy()
        {
            return new PLMToolSettings
            {
                MinimumNumberOfLMs = this.MinimumNumberOfLMs,
                MinimumLMInterval = this.MinimumLMInterval,
                MaximumLMInterval = this.MaximumLMInterval,
                JoinIntoOnePLM = this.JoinIntoOnePLM,
                ExcludeWake = this.ExcludeWake,
                ExcludeMovement = this.ExcludeMovement,
                ExcludeLMsCloseToRespEvents = this.ExcludeLMsCloseToRespEvents,
                MinimumInterMovementInterval = this.MinimumInterMovementInterval,
                IsAutomatic = this.IsAutomatic
            };
        }
    }
}
