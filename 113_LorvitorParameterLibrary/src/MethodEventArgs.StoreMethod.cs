// The other half of MethodEventArgs: the constructor hands its MethodModel to StoreMethod, which was
// in no part; it keeps the method, as MethodEventArgs keeps it in Value.
internal sealed partial class MethodEventArgs
{
    private void StoreMethod(Lorvitor.ParameterLibrary.Models.MethodModel value)
    {
        method = value;
    }
}
