namespace UploadMiniUi.Activation;

// For more information on understanding and extending activation flow see
// https://github.com/microsoft/TemplateStudio/blob/main/docs/WinUI/activation.md
public abstract class ActivationHandler<T> : IActivationHandler
    where T : class
{
    protected abstract Task HandleInternalAsync(T args);

    protected virtual bool CanHandleInternal(T args) => true;

    /// <summary>
    /// Handles an argument only when it is of type T and the subclass also accepts it.
    /// </summary>
    public bool CanHandle(object args) => args is T && CanHandleInternal(args as T);

    public async Task HandleAsync(object args) => await HandleInternalAsync(args as T);
}
