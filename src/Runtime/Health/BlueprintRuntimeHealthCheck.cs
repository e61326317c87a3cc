/*
 * Reports the runtime as healthy and attaches, as result data, the injected clock's current time
 * and the registration's name.
 */
using Microsoft.Extensions.Diagnostics.HealthChecks;
using System.Diagnostics.CodeAnalysis;

namespace Core.Blueprint.Common.Runtime.Health;

public sealed class BlueprintRuntimeHealthCheck : IHealthCheck
{
    private readonly IBlueprintSystemClock _clock;

    public BlueprintRuntimeHealthCheck(IBlueprintSystemClock clock) => _clock = clock;

    public Task<HealthCheckResult> CheckHealthAsync(
        HealthCheckContext context,
        CancellationToken cancellationToken = default)
    {
        Dictionary<string, object> data = new()
        {
            ["checkedAtUtc"] = _clock.UtcNow,
            ["component"] = context.Registration.Name
        };
        // No condition is tested, so the result is always Healthy; it only shows that the check
        // was resolved and ran.
        return Task.FromResult(HealthCheckResult.Healthy("Blueprint runtime registered.", data));
    }
}
