/*
 * Registers the pediatric apnea/hypopnea detector with the host by supplying its property page,
 * detector, settings object and category. The display name and category come from localized
 * resources, while the ID and version are fixed in code.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGPediatrics.Properties;

namespace BraneRix.PSGPediatrics
{
	public class PediatricApneaHypopneaDetectorPlugin : AppDetectorPlugin
	{
		public override Control CreateUI()
		{
			return new PediatricXpneaDetectorPropertyPage();
		}

		public override string Category 
		{
			get { return Resources.Strings.Pediatric; }
		}

		public override IDetector CreateDetector()
		{
			return new PediatricApneaHypopneaDetector();
		}

		public override DetectorSettings CreateSettings() 
		{
			return new PediatricApneaHypopneaDetectorSettings();
		}

		public override string ID
		{
			// Unlike Name, this identifier is a constant and does not change with localization.
			get { return "BraneRix.PediatricApneaHypopneaDetector"; }
		}

		public override string Name
		{
			get { return Resources.Strings.PediatricApneaHypopneaDetector; }
		}

		public override Version Version
		{
			get { return new Version(1, 0, 0); }
		}	
	}
}
