/*
 * Contract for one asynchronous activation step taking untyped activation arguments.
 */
namespace ConfigMiniUi.Contracts.Services;

public interface IActivationService
{
    Task ActivateAsync(object activationArgs);
}
