/*
 * Reads samples from one wrapped session, negates each one, then bends values beyond ±0.2 with a
 * power curve: exponent 0.7 above +0.2 and 0.5 below -0.2, so the two sides are compressed by
 * different amounts. The fields are fixed constants; samples inside the band come back only
 * inverted.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class AsymmetricCompressionSession : MultipleInputSession
{
	readonly ISession session;
    private double ActivityNThreshold = 0.2;
    private double ActivityNScale = 1.0;
    private double ActivityNShift = 1.0;
    private double ActivityNPower = 0.5;
    private bool ActivityNEnabled = true;
    
    private double ActivityPThreshold = 0.2;
    private double ActivityPScale = 1.0;
    private double ActivityPShift = 1.0;
    private double ActivityPPower = 0.7;
    private bool ActivityPEnabled = true;

	public AsymmetricCompressionSession(ISession source) : base(new[] { source })
	{
		this.session = source;
	}
    
    public override double[] ReadSamples(long start, long length, ReadOptions options) {
        // Inverted
        var samples = session.ReadSamples(start, length, options);
        // The array returned by the source is changed in place and returned.
        for (int i = 0; i < samples.Length; i++)
        {
            samples[i] = -samples[i];
            // Negation comes first, so the P settings act on samples that were negative in the
            // source. With shift 1, a value at the threshold maps to itself. Example: source -1.2
            // becomes 1.2, then 0.2 + (2^0.7 - 1) ≈ 0.82.
            if (ActivityPEnabled && samples[i] > ActivityPThreshold)
            {
	            samples[i] = ActivityPThreshold + (
		            (Math.Pow(ActivityPScale * (samples[i] - ActivityPThreshold) + ActivityPShift, ActivityPPower) - ActivityPShift )
		            / Math.Pow(ActivityPScale, ActivityPPower));
            }
            else if(ActivityNEnabled && samples[i] < -ActivityNThreshold)
            {
	            // Mirror of the positive branch, applied to the magnitude: source 1.2 becomes
	            // -1.2, then -(0.2 + (2^0.5 - 1)) ≈ -0.61.
	            samples[i] = -(ActivityNThreshold + (
		            (Math.Pow(ActivityNScale * (- samples[i] - ActivityNThreshold) + ActivityNShift, ActivityNPower) - ActivityNShift )
		            / Math.Pow(ActivityNScale, ActivityNPower)));
            }
        }
        return samples;
    }
}
