/*
 * Holds the settings for reading one channel: its index, a scale factor, an offset, and the
 * SerialSignalReader that supplies its data. Each value is stored and returned unchanged through
 * its get and set pair, with no checks.
 */
using BraneRix.ComponentModel;
using SerialSignalReader = Lorvitor.ComponentModel.SerialSignalReader;

internal sealed class ReaderConfig
{
	private int channelIndex;

	private double scaleFactor;

	private double offset;

	private SerialSignalReader reader;

	public double GetScaleFactor()
	{
		return this.scaleFactor;
	}

	public void SetScaleFactor(double value)
	{
		this.scaleFactor = value;
	}

	public double GetOffset()
	{
		return this.offset;
	}

	public void SetOffset(double value)
	{
		this.offset = value;
	}

	public SerialSignalReader GetReader()
	{
		return this.reader;
	}

	public void SetReader(SerialSignalReader value)
	{
		this.reader = value;
	}

	public int GetChannelIndex()
	{
		return this.channelIndex;
	}

	public void SetChannelIndex(int value)
	{
		this.channelIndex = value;
	}
}
