/*
 * Lists the built-in derived-signal plug-ins. Every GetAll call returns a fresh array of 32 newly
 * created instances, so separate calls never share plug-in objects. Adding a plug-in means adding
 * an entry and also raising the declared array size, because an array initializer whose element
 * count differs from the given size does not compile.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public static class StandardDerivedSignalPlugins
	{
		public static IPlugin[] GetAll()
		{
			return new IPlugin[32]
			{
				new AbdomenAcSignalPlugin(),
				new AbdomenDcSignalPlugin(),
				new AbdomenFastSignalPlugin(),
				new AbdomenInductanceFastSignalPlugin(),
				new AudioDBSignalPlugin(),
				new EmgTemporalisLeftSignalPlugin(),
				new EmgTemporalisRightSignalPlugin(),
				new FlatteningSignalPlugin(),
				new GravityActivitySignalPlugin(),
				new GravityElevationSignalPlugin(),
				new GravityPositionSignalPlugin(),
				new HeartRateSignalPlugin(),
				new PressureAcSignalPlugin(),
				new PressureDcSignalPlugin(),
				new PressureFlowSignalPlugin(),
				new PressureSnoreSignalPlugin(),
				new PWASignalPlugin(),
				new RespRateSignalPlugin(),
				new RipAbdomenCalibratedSignalPlugin(),
				new RipBeltFlowSignalPlugin(),
				new RipBeltPhaseSignalPlugin(),
				new RipBeltSumSignalPlugin(),
				new RipFlowCalibratedSignalPlugin(),
				new RipKSignalPlugin(),
				new RipSumCalibratedSignalPlugin(),
				new SetPressureSignalPlugin(),
				new TcCO2PascalSignalPlugin(),
				new TcO2PascalSignalPlugin(),
				new ThoraxAcSignalPlugin(),
				new ThoraxDcSignalPlugin(),
				new ThoraxFastSignalPlugin(),
				new ThoraxInductanceFastSignalPlugin()
			};
		}
	}
}
