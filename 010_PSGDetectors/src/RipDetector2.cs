/*
 * Runs artifact detection through two ArtifactDetectionPhase instances, each bound to a different
 * resolved name. It is tied to RipDetectorPlugin and a basic license provider by attributes.
 */
using BraneRix.ComponentModel;
using BraneRix.Licensing;
using BraneRix.PSGDetectors;
using System;
using System.ComponentModel;

[PluginComponent(typeof(RipDetectorPlugin))]
[LicenseProvider(typeof(BasicLicenseProvider))]
internal sealed class RipDetector2 : DetectorBase<DetectorInputSettings>, IDisposable
{
	private License license;

	public RipDetector2()
	{
	}

	protected override void Initialize()
	{
		base.AddPhase(new ArtifactDetectionPhase(StringResolver.DecryptString(-1696393337)));
		base.AddPhase(new ArtifactDetectionPhase(StringResolver.DecryptString(-1696393320)));
	}

	public void Dispose()
	{
		// The field is cleared after disposal, so a second Dispose call does nothing.
		if (this.license != null)
		{
			this.license.Dispose();
			this.license = null;
		}
	}
}
