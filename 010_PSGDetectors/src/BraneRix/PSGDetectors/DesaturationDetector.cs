/*
 * Builds the desaturation detector from two phases, added in order: an SpO2 artifact phase that
 * uses only the lowest saturation value, then the desaturation phase that uses the full settings.
 * Both phases share one XpneaLinkManager made from the active scorings.
 */
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Phases;
using BraneRix.DetectorLibrary;
using BraneRix.ComponentModel.FullTypes;

namespace BraneRix.PSGDetectors
{
    public class DesaturationDetector : DetectorBase<DesaturationDetectorSettings>
    {
         public DesaturationDetector()
         {
	   
         }

         
         protected override void Initialize()
         {
             XpneaLinkManager xpneaLinkManager = new XpneaLinkManager(Scorings.Active);
             
             AddPhase(new SpO2ArtifactPhase(Settings.GetDesaturationSettings().LowestSaturationValue, xpneaLinkManager)); //cleanup bad data
             AddPhase(new DesaturationDetectorPhase(Settings.GetDesaturationSettings(), xpneaLinkManager, true)); //find desaturations         
             
         }
      
    }

}
