/*
 * Tests the configuration flow's parts one at a time, with no server or device. It covers the step
 * state manager and its observers, the Schedule step writing the shared ConfigureContext when the
 * flow reaches Finish, and the validator reading that context back. It also checks the
 * command-line wrapper parsing a configure link. The Schedule test relies on the manager pushing
 * each step to the view model as an observer, so the order of UpdateViewStep calls decides when
 * the context is written.
 */
using ConfigMiniUi.Models;
using Microsoft.Extensions.Logging.Abstractions;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models;
using MiniUi.Core.Models.Enums;
using MiniUi.Core.Services;
using MiniUi.Core.ViewModels;
using Xunit;

namespace MiniUiTests;

/// <summary>The configuration mini program's flow (061 services and models, 003's context).</summary>
public class MiniUiConfigFlowTests
{
    /// <summary>
    /// Records each step it is told of and counts errors, ignoring completion, so a test can see
    /// exactly what the manager published.
    /// </summary>
    private sealed class StepObserver : IObserver<ConfigFlowViewStepEnum>
    {
        public readonly List<ConfigFlowViewStepEnum> Steps = new();
        public int Errors;
        public void OnCompleted() { }
        public void OnError(Exception error) => Errors++;
        public void OnNext(ConfigFlowViewStepEnum value) => Steps.Add(value);
    }

    [Fact]
    public void StateManager_StepsFromConnectToFinish_AndKeepsStepOnNull()
    {
        var manager = new ConfigFlowViewStateManager();
        var observer = new StepObserver();
        manager.Subscribe(observer);

        foreach (var step in new[] { ConfigFlowViewStepEnum.ConnectDevice, ConfigFlowViewStepEnum.Configure,
                     ConfigFlowViewStepEnum.Schedule, ConfigFlowViewStepEnum.Finish })
            manager.UpdateViewStep(step);
        // Null is not a step. The manager reports it to observers as one error, publishes no step
        // and keeps Finish as its current step.
        manager.UpdateViewStep(null);

        Assert.Equal(new[] { ConfigFlowViewStepEnum.ConnectDevice, ConfigFlowViewStepEnum.Configure,
            ConfigFlowViewStepEnum.Schedule, ConfigFlowViewStepEnum.Finish }, observer.Steps);
        Assert.Equal(ConfigFlowViewStepEnum.Finish, manager.CurrentStep);
        Assert.Equal(1, observer.Errors);
    }

    [Fact]
    public void ScheduleStep_WritesTheContextAtFinish_AndTheValidatorTakesIt()
    {
        var manager = new ConfigFlowViewStateManager();
        var context = new ConfigureContext { RecordingId = "R-1" };
        var schedule = new ConfigFlowScheduleViewModel(NullLogger<ConfigFlowScheduleViewModel>.Instance, null, context);
        manager.Subscribe(schedule);
        // The Schedule step is made current before its fields are set, as in the real flow.
        manager.UpdateViewStep(ConfigFlowViewStepEnum.Schedule);

        var tomorrow = DateTime.Today.AddDays(1);
        schedule.IsScheduledStart = true;
        schedule.StartDate = new DateTimeOffset(tomorrow);
        schedule.StartTime = new TimeSpan(22, 30, 0);
        schedule.IsDurationUnknown = false;
        schedule.IsDuration8 = true;
        // One AddNight call on top of the default gives the 2 nights the validator reports below.
        schedule.AddNightCommand.Execute(null);
        Assert.True(schedule.CanSchedule);
        // A start in the past turns CanSchedule off. The date is then restored so that Finish
        // writes a valid schedule.
        schedule.StartDate = new DateTimeOffset(DateTime.Today.AddDays(-1));
        Assert.False(schedule.CanSchedule);
        schedule.StartDate = new DateTimeOffset(tomorrow);

        manager.UpdateViewStep(ConfigFlowViewStepEnum.Finish);

        // The context holds the start as yyyyMMdd, a T, then HHmmss, so 22:30 tomorrow becomes
        // tomorrow's date followed by T223000.
        Assert.Equal(tomorrow.ToString("yyyyMMdd") + "T223000", context.StartTime);
        var validator = new ConfigurationContextValidator(context);
        Assert.False(validator.HasError);
        Assert.Equal("R-1", validator.RecordingId);
        Assert.Equal(tomorrow.AddHours(22.5), validator.RecordingSchedule.RecordingStart);
        Assert.Equal(8f, validator.RecordingSchedule.DurationHours);
        Assert.Equal(2, validator.RecordingSchedule.NumberOfNights);
    }

    [Fact]
    public void Validator_ReportsPastStartWithoutDurationAndBadNights()
    {
        // The context has three problems: a start long past, no duration, and a night count that
        // is not a number. The validator returns exactly three error codes, in this order.
        var context = new ConfigureContext { StartTime = "20000101T220000", NumberOfNights = "two" };

        var codes = new ConfigurationContextValidator(context).Errors.Select(e => e.Key).ToArray();

        Assert.Equal(new[] { 606, 625, 607 }, codes);
    }

    [Fact]
    public void CommandLine_ConfigureLinkGivesRecordingAndTenantAuthority()
    {
        // Initialize is static and takes the raw argument list. The configure link is found even
        // though another argument comes first. Its path gives the action, and its recordingid and
        // tenantId query values give the recording and the tenant.
        CommandLineArgWrapper.Initialize(NullLogger<CommandLineArgWrapper>.Instance,
            new[] { "--flag", "dalbevik://server.example/configure?recordingid=R-7&tenantId=T-3" });

        var args = new CommandLineArgWrapper().Arguments;
        Assert.Equal("configure", args.Action);
        Assert.Equal("R-7", args.RecordingId);
        Assert.Equal("T-3", CommandLineArgWrapper.TenantId);
        // The authority URL ends with the tenant id as its last path segment.
        Assert.EndsWith("/T-3", CommandLineArgWrapper.AuthorityUrl);
    }
}
