/// <summary>
/// Empty class with only a public parameterless constructor.
/// </summary>
sealed class Placeholder
{
    public Placeholder()
    {
    }
}
