/*
 * Holds a table of six scale factors, from 1 down to 0.00001, each one tenth of the one before.
 */
namespace BraneRix.DataEngine.Garrezo2FileFormat;

public class Garrezo2Constants
{
    #region Data members

    internal static float[] scaleFactors = { 1, 0.1f, 0.01f, 0.001f, 0.0001f, 0.00001f };

    #endregion
}
