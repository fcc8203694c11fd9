/*
 * Collects one device reply, a text body and a return code, with each part set by its own
 * AddResults overload.
 */
using QuadeZo.QuadeZo.C1;

internal sealed class DeviceResult
{
    private string _response;
    /// <summary>
    /// Stays NOT_DEFINED until AddResults(ReturnCode) runs. Body stays null until the string
    /// overload runs, and later calls overwrite earlier values.
    /// </summary>
    private ReturnCode _returnCode = ReturnCode.NOT_DEFINED;

    public string Body => _response;
    public ReturnCode ReturnCode => _returnCode;
    public void AddResults(ReturnCode returnCode)
    {
        _returnCode = returnCode;
    }
    public void AddResults(string response)
    {
        _response = response;
    }
}
