using MiniUi.Core.Models.Enums;

namespace MiniUi.Core.Services;

/// <summary>
/// Used to manage the step of the config flow
/// </summary>
public class ConfigFlowViewStateManager : IObservable<ConfigFlowViewStepEnum>
{
    private List<IObserver<ConfigFlowViewStepEnum>> _outsideObservers;

    public ConfigFlowViewStateManager()
    {
        _outsideObservers = new List<IObserver<ConfigFlowViewStepEnum>>();
    }

    /// <summary>
    /// current step in the config flow 
    /// </summary>
    public ConfigFlowViewStepEnum CurrentStep { get; private set; }

    /// <inheritdoc cref="IObservable{T}.Subscribe(IObserver{T})"/> 
    public IDisposable Subscribe(IObserver<ConfigFlowViewStepEnum> observer)
    {
        // Duplicate subscriptions are ignored, but each call still returns its own unsubscriber.
        if (!_outsideObservers.Contains(observer))
        {
            _outsideObservers.Add(observer);
        }

        return new Unsubscriber(_outsideObservers, observer);
    }

    /// <summary>
    /// updates the current step and pushes it out to the observers
    /// </summary>
    /// <param name="newState">the new step</param>    
    public void UpdateViewStep(ConfigFlowViewStepEnum? newState)
    {
        if (newState is not null)
        {
            CurrentStep = (ConfigFlowViewStepEnum)newState;
        }

        foreach (IObserver<ConfigFlowViewStepEnum> observer in _outsideObservers.ToArray())
        {
            // A null step sends OnError to every observer and leaves CurrentStep unchanged.
            if (newState is null)
            {
                observer.OnError(new Exception());
            }
            else
            {
                observer.OnNext((ConfigFlowViewStepEnum)newState);
            }
        }
    }

    /// <summary>
    /// ends transmission of steps and prepares observer for garbage collection
    /// </summary>
    public void EndTransmission()
    {
        // Iterates a copy so an observer may unsubscribe from OnCompleted without breaking
        // enumeration.
        foreach (IObserver<ConfigFlowViewStepEnum> observer in _outsideObservers.ToArray())
        {
            if (_outsideObservers.Contains(observer))
            {
                observer.OnCompleted();
            }
        }
        _outsideObservers.Clear();
    }

    private class Unsubscriber : IDisposable
    {
        private List<IObserver<ConfigFlowViewStepEnum>> _currentObservers;
        private IObserver<ConfigFlowViewStepEnum> _observer;

        public Unsubscriber(List<IObserver<ConfigFlowViewStepEnum>> observers, IObserver<ConfigFlowViewStepEnum> observer)
        {
            _currentObservers = observers;
            _observer = observer;
        }

        public void Dispose()
        {
            // Disposing twice, or after EndTransmission cleared the list, does nothing.
            if (_observer != null && _currentObservers.Contains(_observer))
            {
                _currentObservers.Remove(_observer);
            }
        }
    }
}
