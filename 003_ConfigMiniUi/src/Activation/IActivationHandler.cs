namespace ConfigMiniUi.Activation;

/// <summary>
/// An activation handler that can be implemented to intercept the various different activations
/// (protocol, file, startup)
/// </summary>
public interface IActivationHandler
{
    /// <summary>
    /// Test whether this activation handler is present for the given parameters
    /// </summary>
    /// <param name="args">Startup parameters for this activation</param>
    /// <returns>True if this handler can manage the activation, false otherwise.</returns>
    public bool CanHandle(object args);

    /// <summary>
    /// Perform some asynchronous action to handle the activation
    /// </summary>
    /// <param name="args">Startup parameters for this activation</param>
    /// <returns>A task that represents the asynchronous operation of activation.</returns>
    public Task HandleAsync(object args);
}
