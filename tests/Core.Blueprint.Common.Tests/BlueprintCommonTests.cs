/*
 * Tests the runtime registration, its health check, correlation id creation and the common package
 * descriptor. Every provider registers a fixed clock first, then calls AddBlueprintRuntimeCore
 * twice. This shows that an earlier clock is kept and repeated calls add no second health check.
 * The fixed time makes clock-derived output exact.
 */
using Core.Blueprint.Common.Contracts;
using Core.Blueprint.Common.DependencyInjection;
using Core.Blueprint.Common.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Xunit;

namespace Core.Blueprint.Common.Tests;

public class BlueprintCommonTests
{
    /// <summary>
    /// The positional parameter implements the interface's UtcNow, so the tests choose the time.
    /// </summary>
    private sealed record FixedClock(DateTimeOffset UtcNow) : IBlueprintSystemClock;

    private static readonly FixedClock Clock = new(new DateTimeOffset(2026, 12, 13, 10, 20, 30, 456, TimeSpan.Zero));

    /// <summary>
    /// The order here is what the first test depends on: the clock is added before the runtime, and
    /// the double call checks duplicate handling.
    /// </summary>
    private static ServiceProvider BuildProvider() =>
        new ServiceCollection().AddSingleton<IBlueprintSystemClock>(Clock)
            .AddBlueprintRuntimeCore().AddBlueprintRuntimeCore().BuildServiceProvider();

    [Fact]
    public void AddBlueprintRuntimeCore_KeepsEarlierClockAndAddsHealthCheckOnce()
    {
        using ServiceProvider provider = BuildProvider();
        Assert.Same(Clock, provider.GetRequiredService<IBlueprintSystemClock>());
        Assert.Single(provider.GetServices<IHealthCheck>());
    }

    [Fact]
    public async Task HealthCheck_ReportsRegistrationNameAndClockTime()
    {
        using ServiceProvider provider = BuildProvider();
        IHealthCheck check = provider.GetRequiredService<IHealthCheck>();
        HealthCheckResult result = await check.CheckHealthAsync(
            new HealthCheckContext { Registration = new("blueprint-runtime", check, null, null) });
        Assert.Equal(HealthStatus.Healthy, result.Status);
        Assert.Equal("Blueprint runtime registered.", result.Description);
        // The data must hold the injected clock's time, proving the check reads the registered
        // clock.
        Assert.Equal(Clock.UtcNow, result.Data["checkedAtUtc"]);
        Assert.Equal("blueprint-runtime", result.Data["component"]);
    }

    [Fact]
    public void CorrelationId_TrimsIncomingAndGeneratesDistinctIdsFromClock()
    {
        Assert.Equal("abc", BlueprintCorrelationId.Create(" abc ", Clock).Value);
        string first = BlueprintCorrelationId.Create(" ", Clock).Value;
        string second = BlueprintCorrelationId.Create(null, Clock).Value;
        // The expected prefix is "corr-" followed by the fixed time's digits from year to
        // millisecond. The NotEqual below shows that two ids from the same instant still differ.
        Assert.StartsWith("corr-20261213102030456", first);
        Assert.StartsWith("corr-20261213102030456", second);
        Assert.NotEqual(first, second);
    }

    [Fact]
    public void CommonPackageContract_DescribesCommonPackage()
    {
        BlueprintPackageDescriptor descriptor = new CommonPackageContract().Descriptor;
        Assert.Equal("Core.Blueprint.Common", descriptor.PackageId);
        Assert.Equal(PackageVersionPolicy.Minor, descriptor.VersionPolicy);
        Assert.Empty(descriptor.DependencyPackageIds);
    }
}
