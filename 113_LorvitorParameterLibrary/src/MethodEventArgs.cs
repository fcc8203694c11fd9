/*
 * Event arguments that carry a single MethodModel to handlers of an event.
 */
using System;

internal sealed partial class MethodEventArgs : EventArgs
{
    private Lorvitor.ParameterLibrary.Models.MethodModel method;

    /// <summary>
    /// The method argument is passed straight to StoreMethod with no null check here.
    /// </summary>
    public MethodEventArgs(Lorvitor.ParameterLibrary.Models.MethodModel method)
    {
        StoreMethod(method);
    }
}
