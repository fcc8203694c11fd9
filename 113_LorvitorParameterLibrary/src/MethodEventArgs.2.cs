// The other half of MethodEventArgs (113): the constructor hands its MethodModel to eo, which was
// in no part; it keeps the method, as 007's MethodEventArgs keeps it in Value.
internal sealed partial class MethodEventArgs
{
    private void eo(Lorvitor.ParameterLibrary.Models.MethodModel value)
    {
        method = value;
    }
}
