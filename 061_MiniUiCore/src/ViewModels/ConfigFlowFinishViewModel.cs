// Written from its callers: ConfigPreambleViewModel (takes it from the service
// provider, subscribes it to the step manager after the configure and schedule steps, hands it each new device) and
// FinishStepViewComponent (the outcome's text and a progress bar; ConfigFinishStepEnum names the outcomes).
// At the Finish step it has the connected device configured (IConfigureDeviceService) from the context that the
// earlier steps wrote.
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Models;
using MiniUi.Core.Models.Enums;

namespace MiniUi.Core.ViewModels;

public partial class ConfigFlowFinishViewModel : ObservableObject, IObserver<ConfigFlowViewStepEnum>
{
    private readonly ILogger<ConfigFlowFinishViewModel> _logger;
    private readonly IConfigureDeviceService _configureDeviceService;
    private readonly IConfigureContext _configureContext;
    private DownloadDeviceViewModel? _connectedDevice;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsConfiguring))]
    private ConfigFinishStepEnum _finishState;

    public ConfigFlowFinishViewModel(ILogger<ConfigFlowFinishViewModel> logger, IConfigureDeviceService configureDeviceService,
        IConfigureContext configureContext)
    {
        _logger = logger;
        _configureDeviceService = configureDeviceService;
        _configureContext = configureContext;
    }

    public bool IsConfiguring => FinishState == ConfigFinishStepEnum.Configuring;

    /// <summary>The last configuration run: true when the device was configured.</summary>
    public Task<bool> Configuration { get; private set; } = Task.FromResult(false);

    public void OnNext(ConfigFlowViewStepEnum value)
    {
        if (value == ConfigFlowViewStepEnum.Finish)
        {
            Configuration = ConfigureDevice();
        }
    }

    public void OnError(Exception error)
    {
    }

    public void OnCompleted()
    {
    }

    internal void UpdateFromNewModel(DownloadDeviceViewModel deviceViewModel)
    {
        _connectedDevice = deviceViewModel;
        FinishState = ConfigFinishStepEnum.None;
    }

    private async Task<bool> ConfigureDevice()
    {
        FinishState = ConfigFinishStepEnum.Configuring;
        var configured = false;
        try
        {
            configured = _connectedDevice?.DeviceInformation != null &&
                         await _configureDeviceService.Configure(_connectedDevice.DeviceInformation, _configureContext);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Configuring the device failed");
        }

        FinishState = configured ? ConfigFinishStepEnum.ConfigurationSuccessful : ConfigFinishStepEnum.ConfigurationFailed;
        return configured;
    }
}
