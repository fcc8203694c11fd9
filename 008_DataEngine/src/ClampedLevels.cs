/// <summary>
/// Holds three independent levels, each starting at 0 and kept between 0.0 and 1.0 by its setter,
/// so every getter returns an already clamped value.
/// </summary>
sealed class ClampedLevels
{
	private double firstLevel;
	private double secondLevel;
	private double thirdLevel;

	public ClampedLevels()
	{
		this.firstLevel = 0;
		this.secondLevel = 0;
		this.thirdLevel = 0;
	}

	public double GetFirstLevel()
	{
		return this.firstLevel;
	}

	public void SetFirstLevel(double value)
	{
		this.firstLevel = value;
		// Clamps after storing: 1.7 becomes 1.0, -0.2 becomes 0.0 and 0.4 stays 0.4. A NaN fails
		// both comparisons and is kept as NaN.
		this.firstLevel = this.firstLevel > 1.0 ? 1.0 : this.firstLevel < 0.0 ? 0.0 : this.firstLevel;
	}

	public double GetSecondLevel()
	{
		return this.secondLevel;
	}

	public void SetSecondLevel(double value)
	{
		this.secondLevel = value;
		this.secondLevel = this.secondLevel > 1.0 ? 1.0 : this.secondLevel < 0.0 ? 0.0 : this.secondLevel;
	}

	public double GetThirdLevel()
	{
		return this.thirdLevel;
	}

	public void SetThirdLevel(double value)
	{
		this.thirdLevel = value;
		this.thirdLevel = this.thirdLevel > 1.0 ? 1.0 : this.thirdLevel < 0.0 ? 0.0 : this.thirdLevel;
	}
}
