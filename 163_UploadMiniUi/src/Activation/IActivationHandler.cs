namespace UploadMiniUi.Activation;

// For more information on understanding and extending activation flow see
// https://github.com/microsoft/TemplateStudio/blob/main/docs/WinUI/activation.md
public interface IActivationHandler
{
    /// <summary>
    /// Returns true when this handler should process the activation arguments.
    /// </summary>
    bool CanHandle(object args);

    Task HandleAsync(object args);
}
