using QuadeZo.QuadeZo.C1;

internal sealed class DeviceResult
{
    /// <summary>
    /// Pairs the raw response text with its ReturnCode.
    /// </summary>
    private string _response;
    private ReturnCode _returnCode;
}
