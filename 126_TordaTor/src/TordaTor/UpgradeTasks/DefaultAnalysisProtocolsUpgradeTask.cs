/*
 * Carries the old database's analysis protocols into the new one. It keeps only the protocols
 * whose name, ignoring case, is in neither the new database nor the obsolete list, so the new
 * database's protocols win on a name clash. For example, an old "Custom A" and "PLM (WASM)" beside
 * a new "custom a" give nothing to save.
 */
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using System.Collections.Generic;
using System.Linq;

namespace TordaTor.UpgradeTasks
{
    class DefaultAnalysisProtocolsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            var oldProtocols = AnalysisProtocolLocalSettingsProvider.GetProtocolsFromExternal(OldDb);
            var newProtocols = AnalysisProtocolLocalSettingsProvider.GetProtocolsFromExternal(NewDb);
            // The filter is lazy and runs once, at ToList. ObsoleteProtocols builds a new list on
            // every access, which happens once for each old protocol checked.
            var mergeProtocols = oldProtocols.Where(x => !newProtocols.Any(y => string.Equals(x.Name, y.Name, System.StringComparison.OrdinalIgnoreCase)) && !ObsoleteProtocols.Any(n => string.Equals(x.Name, n,System.StringComparison.OrdinalIgnoreCase)));
            AnalysisProtocolLocalSettingsProvider.SaveProtocolsToExternal(NewDb, mergeProtocols.ToList());
        }

        public override string Label => "Default Analysis Protocols";

        /// <summary>
        /// Localized protocol names excluded from the merge, matched as whole names.
        /// </summary>
        private static IEnumerable<string> ObsoleteProtocols =>
            new List<string>
            {
                "PLM (WASM)", "周期性肢体运动 (WASM)", "Respiratory RIP Flow", "Respiratorisch RIP Fluss", "Flujo Respiratorio RIP", "Respiratoire Flux RIP", "Flusso RIP respiratorio",
                "呼吸RIP気流量", "Respiratoriskt RIP-flöde", "呼吸 RIP 流量", "Pediatric Respiratory Cannula Flow", "Fluss der pädiatrischen Atemkanüle",
                "Flujo respiratorio de cánula pediátrico", "Débit de la canule respiratoire pédiatrique", "Flusso cannula respiratoria pediatrica", "小児呼吸カニューラフロー", "Pediatriskt respiratoriskt näsgrimmeflöde", "小儿呼吸套管流量",
                "Pediatric Respiratory RIP Flow", "Pediatrischer respiratorischer RIP-Fluss", "Flujo respiratorio RIP pediátrico", "Débit de la ceinture RIP respiratoire pédiatrique", "Flusso RIP respiratorio pediatrico", "小児呼吸RIPフロー", "Pediatriskt respiratoriskt RIP-flöde", "小儿呼吸 RIP 流量"
            };
    }
}
