/*
 * Contract for processing app activation arguments asynchronously.
 */
namespace UploadMiniUi.Contracts.Services;

public interface IActivationService
{
    Task ActivateAsync(object activationArgs);
}
